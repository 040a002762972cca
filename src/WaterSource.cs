public class WaterSource : Obstacle
{
	// the water flow is made after the field, so the source is added on start
	private void Start()
	{
		if (Cell != null && The.gameLogic.waterFlow != null && The.gameLogic.IsWaterMechanics)
		{
			The.gameLogic.waterFlow.Add(Cell.column, Cell.row, GateSide.Center);
		}
	}

	public override void OnNeighbourKilled(int comboId)
	{
	}

	public override bool CanPassWater()
	{
		return true;
	}
}
