
// Moves the game between its scenes.
public class ScenesLogic
{
	// Plays the current level again from its start, as it shipped when it is one of the game's levels.
	public void Replay()
	{
		LevelParameters parameters = The.levelAbstract.levelParameters;
		LevelConfigAbstract shipped = The.campaigns != null ? The.campaigns.GetLevel(parameters.campaign, parameters.index) : null;
		if (shipped != null)
		{
			The.levelAbstract = The.campaigns.CopyForPlay(shipped);
		}
		PreloadScreen.LoadScene(Scenes.Game);
	}
}
