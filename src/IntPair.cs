/// <summary>
/// A mutable pair of integers, x and y, set by the constructor.
/// </summary>
public class IntPair
{
	public int x;
	public int y;

	public IntPair(int x, int y)
	{
		this.x = x;
		this.y = y;
	}
}
