public class DummyCandy : Obstacle
{
	public void ManualStart(Cell cell)
	{
		ManualStart(cell, ItemKind.Dummy);
	}

	// a blocker falls like a candy
	public override bool CanMoveInternal()
	{
		return !killed && !needToKill;
	}
}
