// The Game scene: the board of the level being played, its GUI, and the prefabs of candies and cells.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder
{
	/// <summary>
	/// BoardPrefabs must run before Mechanics, because Mechanics reads the cake through GetPrefab
	/// and adds parts to the gate and changeling prefabs made there.
	/// </summary>
	static void Game()
	{
		GameObject ui = Cameras();
		GamePrefabs prefabs = Root("GamePrefabs", typeof(GamePrefabs)).GetComponent<GamePrefabs>();
		BoardPrefabs(prefabs);
		prefabs.cornersPrefab = CornersPrefab();
		GamePanels(ui);
		GameLayout(ui);
		FriendScoresPanel(ui);

		GameObject logic = Root("GameLogic");
		GameObject board = Child(logic, "Board", typeof(BoardScaler), typeof(Board));
		GameLogic gameLogic = logic.AddComponent<GameLogic>();
		// Copies the --test flag that Host.Start read, so the flag must be set before this scene
		// is built.
		gameLogic.test = Host.test;
		gameLogic.useBoosterAnimations = true;
		gameLogic.Board = board.transform;
		gameLogic.CandiesHolder = Child(board, "CandiesHolder").transform;
		Mechanics(gameLogic, board, prefabs);
	}

	// The GUI of a level: score, moves/time and the target panel of each win condition, under its top panel; the booster panel beside it.
	static void GamePanels(GameObject ui)
	{
		GameGui gui = Child<GameGui>(ui, "GameGui");
		GameObject top = Child(gui.gameObject, "topPanel");
		gui.topPanel = top.transform;
		gui.MyScorePanel = Wire(Child<ScorePanel>(top, "ScorePanel"));
		gui.movesPanel = Wire(Child<MovesPanel>(top, "MovesPanel"));
		gui.timePanel = Wire(Child<TimePanel>(top, "TimePanel"));
		// The time panel's countdown is given its panel here; the one at the next step gets only
		// the component.
		gui.timePanel.time.gameObject.AddComponent<PassedTimeCountDown>().timePanel = gui.timePanel;
		gui.timeMovesPanel = Wire(Child<TimeMovesPanel>(top, "TimeMovesPanel"));
		gui.timeMovesPanel.time.gameObject.AddComponent<PassedTimeCountDown>();
		gui.scoresPanel = Wire(Child<ScoresPanel>(top, "ScoresPanel"), "score");
		gui.destroyAllJellyPanel = Wire(Child<DestroyAllJellyPanel>(top, "DestroyAllJellyPanel"));
		gui.destroyAllChocolatePanel = Wire(Child<DestroyAllChocolatePanel>(top, "DestroyAllChocolatePanel"));
		gui.destroyAllMovingJellyPanel = Wire(Child<DestroyAllMovingJellyPanel>(top, "DestroyAllMovingJellyPanel"));
		gui.destroyAllCakeCandyPanel = Wire(Child<DestroyAllCakeCandyPanel>(top, "DestroyAllCakeCandyPanel"));
		gui.destroyAllCremePanel = Wire(Child<DestroyAllCremePanel>(top, "DestroyAllCremePanel"));
		gui.destroyAllChangelingPanel = Wire(Child<DestroyAllChangelingPanel>(top, "DestroyAllChangelingPanel"));
		gui.waterReachTargetPanel = Wire(Child<WaterReachTargetPanel>(top, "WaterReachTargetPanel"));
		gui.destroyTargetItemsPanel = Child<DestroyTargetItemsPanel>(top, "DestroyTargetItemsPanel");
		gui.collectTargetItemsPanel = Child<CollectTargetItemsPanel>(top, "CollectTargetItemsPanel");
		gui.showTargetItemsPanel = Child<ShowTargetItemsPanel>(top, "ShowTargetItemsPanel");
		// BoosterButtons finds GameGui as this panel's parent and reads its topPanel, so the panel
		// must be a direct child of GameGui and topPanel must already be set above.
		gui.boosterPanel = Child<BoosterPanel>(gui.gameObject, "BoosterPanel");
		BoosterButtons(gui.boosterPanel);
		gui.targetItemPrefab = Wire(Prefab("TargetItem", typeof(TargetItem)).GetComponent<TargetItem>());
		Wire(gui);
	}

	// The prefabs of the board: a candy for each kind (and colour), named as GamePrefabs finds them, and the cells' parts.
	static void BoardPrefabs(GamePrefabs prefabs)
	{
		List<GameObject> candies = new List<GameObject>();
		// Every kind here gets one prefab per colour from Green0 to Blue5, named kind plus colour,
		// for example "BombGreen0", which also carries BombCandy.
		ItemKind[] colored = { ItemKind.Normal, ItemKind.LineHorizontal, ItemKind.LineVertical, ItemKind.Fantik, ItemKind.Bomb, ItemKind.Harvest, ItemKind.BonusTime, ItemKind.BonusTurn };
		foreach (ItemKind kind in colored)
		{
			for (ColorKind color = ColorKind.Green0; color <= ColorKind.Blue5; color++)
			{
				candies.Add(Candy(kind.ToString() + color, CandyType(kind)));
			}
		}
		// These 13 kinds get one uncoloured prefab each, named after the kind alone.
		ItemKind[] single = { ItemKind.Cake, ItemKind.Dummy, ItemKind.Creme1, ItemKind.Creme2, ItemKind.Creme3, ItemKind.Creme4, ItemKind.Chocolate, ItemKind.ChocolateGenerator,
			ItemKind.WaterSource, ItemKind.HarvestWater, ItemKind.FlowerDry, ItemKind.Tornado, ItemKind.BonusBooster };
		foreach (ItemKind kind in single)
		{
			candies.Add(Candy(kind.ToString(), CandyType(kind)));
		}
		// The array holds the coloured prefabs first, grouped by kind in the order above, then the
		// single ones.
		prefabs.candyPrefabs = candies.ToArray();
		prefabs.cellPrefabs = new[] { Prefab("Jelly1"), Prefab("Jelly2"), Prefab("Jelly3"), Prefab("Jelly4") };
		// Mega is built apart with MegaCandy; Gold, Negative and Joker get only a sprite, with no
		// candy class.
		prefabs.universalPlayingObjectPrefab = Candy("Mega", typeof(MegaCandy));
		prefabs.goldCandy = Candy("Gold", null);
		prefabs.negativeCandy = Candy("Negative", null);
		prefabs.jokerCandy = Candy("Joker", null);
		prefabs.movingJellyPrefab = Prefab("MovingJelly");
		prefabs.playingObjectBackPrefab = new[] { Prefab("PlayingObjectBack") };
		prefabs.cagePrefab = Prefab("Cage");
		prefabs.wall = Prefab("Wall");
		prefabs.wallHorizontal = Prefab("WallHorizontal");
		prefabs.Collector = Prefab("Collector");
		// The Animator added here gets its controller later in Mechanics, which plays the
		// "Changed" clip.
		prefabs.changeling = Prefab("Changeling", typeof(Animator), typeof(Changeling));
		prefabs.teleportIn = Prefab("TeleportIn");
		prefabs.teleportOut = Prefab("TeleportOut");
		// The gates get their Animators later in Mechanics.
		prefabs.inputGate = Prefab("InputGate");
		prefabs.outputGate = Prefab("OutputGate");
		prefabs.candySelection = Prefab("CandySelection", typeof(SelectionObject));
		prefabs.candySelectMe = Prefab("CandySelectMe");
		prefabs.tutorialFade = Prefab("TutorialFade");
		TutorialPrefabs(prefabs);
		prefabs.jellyParticles = Prefab("JellyParticles");
	}

	// The candy classes that Cell takes from the prefab rather than adding.
	static Type CandyType(ItemKind kind)
	{
		// Only Fantik, Bomb and Tornado map to a class; any other kind returns null, so Candy adds
		// nothing beyond the sprite.
		switch (kind)
		{
			case ItemKind.Fantik: return typeof(FantikCandy);
			case ItemKind.Bomb: return typeof(BombCandy);
			case ItemKind.Tornado: return typeof(TornadoCandy);
			default: return null;
		}
	}

	static GameObject Candy(string name, Type candy)
	{
		GameObject prefab = Prefab(name, typeof(SpriteRenderer));
		// With a null type the prefab keeps only its SpriteRenderer.
		if (candy != null)
		{
			prefab.AddComponent(candy);
		}
		return prefab;
	}

	// The popups of a level: mission, win, loss, boosters.
	static void GamePopups(GuiSettings settings)
	{
		settings.popups.Add(Wire(Prefab("MissionPopup", typeof(MissionPopup)).GetComponent<MissionPopup>()));
		WinLevelPopup win = Wire(Prefab("WinLevelPopup", typeof(WinLevelPopup)).GetComponent<WinLevelPopup>());
		// Makes star1 to star3, each a UILabel showing "*"; the index i - 1 holds only while stars
		// starts empty, since each star is added in the same pass.
		for (int i = 1; i <= 3; i++)
		{
			win.stars.Add(Child(win.gameObject, "star" + i, typeof(UILabel)));
			win.stars[i - 1].GetComponent<UILabel>().text = "*";
		}
		settings.popups.Add(win);
		settings.popups.Add(Wire(Prefab("LiveLostPopup", typeof(LiveLostPopup)).GetComponent<LiveLostPopup>()));
		settings.popups.Add(Wire(Prefab("SpellPopup", typeof(SpellPopup)).GetComponent<SpellPopup>()));
		settings.popups.Add(Wire(Prefab("BuySpellPopup", typeof(BuySpellPopup)).GetComponent<BuySpellPopup>()));
		// Besides adding the help popup, this adds the ShowTutorial flag to the config if it is
		// missing.
		TutorialPopups(settings);
	}
}
