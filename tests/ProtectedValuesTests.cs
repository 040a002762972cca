/*
 * Checks the protected int and float types. Arithmetic keeps their values, and a pint survives
 * EncryptForSave and pint.Parse. When memory checks are on, changing a stored field directly and
 * then reading the value sets PintHelper.Hacking.
 */
using Boomlagoon.JSON;
using Xunit;

public class ProtectedValuesTests
{
	[Fact]
	public void ProtectedIntKeepsItsValueThroughTheSaveForm()
	{
		pint moves = 25;
		moves = moves + 3;
		Assert.Equal(28, (int)moves);

		JSONValue saved = moves.EncryptForSave();
		pint loaded = pint.Parse(saved);
		Assert.Equal(28, (int)loaded);
	}

	[Fact]
	public void ProtectedFloatKeepsItsValue()
	{
		pfloat time = 12.5f;
		time = time - 2.5f;
		Assert.Equal(10f, (float)time, 3);
	}

	[Fact]
	public void ChangedMemoryIsSeenAsHacking()
	{
		PintHelper.CheckMemoryHacking = true;
		PintHelper.Hacking = 0;
		try
		{
			pint score = 100;
			Assert.Equal(100, (int)score);
			Assert.Equal(0, PintHelper.Hacking);

			score.d0 += 5;
			// The read is what runs the check; the discard only forces the conversion.
			int _ = score;
			Assert.NotEqual(0, PintHelper.Hacking);
		}
		finally
		{
			PintHelper.CheckMemoryHacking = false;
			PintHelper.Hacking = 0;
		}
	}
}
