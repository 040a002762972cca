public class HarvestWaterCandy : HarvestCandy
{
	public void ManualStart(Cell cell)
	{
		ManualStart(cell, ColorKind.None);
	}

	public override ItemKind GetKind()
	{
		return ItemKind.HarvestWater;
	}

	public override int GetScore()
	{
		return ScoresSetup.harvestWaterCandyCollect;
	}

	// the water is collected when the flow reaches it
	public override void OnWaterFlood()
	{
		base.OnWaterFlood();
		Harvest();
	}
}
