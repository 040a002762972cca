/// <summary>
/// A plain colored candy of kind Normal whose ReplaceOnShuffle is true.
/// </summary>
public class NormalCandy : ColorCandy
{
	public void ManualStart(Cell cell, ColorKind color, CellConfig initialConfig)
	{
		ManualStart(cell, color);
	}

	public override ItemKind GetKind()
	{
		return ItemKind.Normal;
	}

	public override bool ReplaceOnShuffle()
	{
		return true;
	}
}
