public class Creme2Candy : CremeCandy
{
	private ItemKind nextKind;

	public void ManualStart(Cell cell, ItemKind kind, ItemKind nextKind)
	{
		this.nextKind = nextKind;
		ManualStart(cell, kind);
	}

	// the upper layer goes away, the jelly under it stays
	protected override void RemoveLayer(int comboId)
	{
		Cell cell = Cell;
		Kill(false, comboId, false);
		cell.FillCandy(null, null, nextKind, null, true);
	}
}
