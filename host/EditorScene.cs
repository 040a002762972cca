// The Editor scene: the level editor, drawn with the immediate-mode GUI on a desktop screen, and the pictures of candies and cells it shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder
{
	/// <summary>
	/// Sets a full-screen 1920x1080 screen before anything is built, then the cameras and the
	/// editor's root, then fills a fresh GamePrefabs with Picture prefabs only, with no candy
	/// classes or animators.
	/// </summary>
	static void Editor()
	{
		Screen.SetResolution(1920, 1080, true);
		Cameras();
		Root("LevelEditor", typeof(EditorGuiCod));
		GamePrefabs prefabs = Root("GamePrefabs", typeof(GamePrefabs)).GetComponent<GamePrefabs>();

		// Candies by ItemKind, the coloured ones by ItemKind and ColorKind too; cells by CellKind (their pictures named apart from the candies').
		List<GameObject> candies = new List<GameObject>();
		// Each of these 22 kinds gives one prefab whose name and texture name are both the kind's
		// name, such as "Tornado".
		foreach (ItemKind kind in new[] { ItemKind.Normal, ItemKind.LineVertical, ItemKind.LineHorizontal, ItemKind.Fantik, ItemKind.BonusTime, ItemKind.BonusTurn,
			ItemKind.Bomb, ItemKind.Chocolate, ItemKind.ChocolateGenerator, ItemKind.Cake, ItemKind.Mega, ItemKind.Joker, ItemKind.Creme1, ItemKind.Creme2,
			ItemKind.Creme3, ItemKind.Creme4, ItemKind.Dummy, ItemKind.Gold, ItemKind.WaterSource, ItemKind.HarvestWater, ItemKind.FlowerDry, ItemKind.Tornado })
		{
			candies.Add(Picture(kind.ToString(), kind.ToString()));
		}
		// The loop walks the colours by their enum order from Green0 to Blue5 inclusive and adds
		// two prefabs per colour, such as "NormalGreen0" and "HarvestGreen0", so Harvest appears
		// only in its coloured form.
		for (ColorKind color = ColorKind.Green0; color <= ColorKind.Blue5; color++)
		{
			candies.Add(Picture(ItemKind.Normal.ToString() + color, ItemKind.Normal.ToString() + color));
			candies.Add(Picture(ItemKind.Harvest.ToString() + color, ItemKind.Harvest.ToString() + color));
		}
		prefabs.candyPrefabs = candies.ToArray();
		// The prefab keeps the kind's name, but the texture is "cell" for Normal and the
		// lower-cased name otherwise, so MovingJelly gets the texture "movingjelly".
		prefabs.cellPrefabs = Array.ConvertAll(new[] { CellKind.Normal, CellKind.Jelly1, CellKind.Jelly2, CellKind.Jelly3, CellKind.Jelly4, CellKind.MovingJelly },
			kind => Picture(kind.ToString(), kind == CellKind.Normal ? "cell" : kind.ToString().ToLower()));

		prefabs.cagePrefab = Picture("Cage", "cage");
		prefabs.wall = Picture("Wall", "wall");
		prefabs.wallHorizontal = Picture("WallHorizontal", "wallHorizontal");
		prefabs.changeling = Picture("Changeling", "changeling");
		prefabs.passable = Picture("Passable", "passable");
		prefabs.notAvailable = Picture("NotAvailable", "notAvailable");
		prefabs.Collector = Picture("Collector", "collector");
		prefabs.generatorOn = Picture("GeneratorOn", "generatorOn");
		prefabs.generatorOff = Picture("GeneratorOff", "generatorOff");
		prefabs.teleportIn = Picture("TeleportIn", "teleportIn");
		prefabs.teleportOut = Picture("TeleportOut", "teleportOut");
		// Kept in the order Down, Right, Up, Left; for example Down gives the prefab "GravityDown"
		// with the texture "gravityDown".
		prefabs.gravityPrefabs = Array.ConvertAll(new[] { GravityDirection.Down, GravityDirection.Right, GravityDirection.Up, GravityDirection.Left },
			gravity => Picture("Gravity" + gravity, "gravity" + gravity));
		prefabs.checkpoints = new[] { Picture("Checkpoint0", "checkpoint0"), Picture("Checkpoint1", "checkpoint1"), Picture("Checkpoint2", "checkpoint2") };
		// The two gates are bare 70x70 textures set on their own fields, not prefabs made by
		// Picture.
		prefabs.inputGateEditor = new Texture2D(70, 70) { name = "inputGate" };
		prefabs.outputGateEditor = new Texture2D(70, 70) { name = "outputGate" };
	}

	// A prefab shown by a sprite whose texture bears the given name.
	static GameObject Picture(string name, string texture)
	{
		GameObject prefab = Prefab(name, typeof(SpriteRenderer));
		// The sprite covers the whole 70x70 texture with its pivot at the centre.
		prefab.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(70, 70) { name = texture }, new Rect(0f, 0f, 70f, 70f), new Vector2(0.5f, 0.5f));
		return prefab;
	}
}
