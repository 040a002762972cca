public class ChocolateGenerator : Obstacle
{
	public override ItemKind GetKind()
	{
		return ItemKind.ChocolateGenerator;
	}

	// the generator can't be destroyed, it spreads chocolate (see Chocolate.EatNeighnour)
	public override void OnNeighbourKilled(int comboId)
	{
	}
}
