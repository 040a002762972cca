// The Game scene: the board of the level being played, its GUI, and the prefabs of candies and cells.
using UnityEngine;

public static partial class SceneBuilder
{
	static void Game()
	{
		Cameras();
	}

	// The popups of a level: mission, win, loss, boosters.
	static void GamePopups(GuiSettings settings)
	{
	}
}
