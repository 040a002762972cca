public class FlowerDryCandy : Obstacle
{
	public void ManualStart(Cell cell)
	{
		ManualStart(cell, ItemKind.FlowerDry);
	}

	// a dry flower can only be flooded by the water beside it
	public override void OnNeighbourKilled(int comboId)
	{
	}

	public override void OnWaterFlood()
	{
		if (kind != ItemKind.FlowerDry)
		{
			return;
		}

		The.gameLogic.OnDestroyCandy(this);
		kind = ItemKind.FlowerFlooded;
		The.gameLogic.AddScoreNoMult(ScoresSetup.flowerFlooded, gameObject, GetColor());
		TriggerAnimation("Flooded");
		if (SoundCandyManager.instance != null)
		{
			SoundCandyManager.instance.PlayOnChange(this);
		}
	}
}
