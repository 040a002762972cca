using UnityEngine;

// The hub of what is live: the running game, the level being played, the game's settings and services.
public static class The
{
	static GameLogicAbstract liveGameLogic;
	static UnibillPurchaseService livePaymentService;
	static EditorGui liveEditorGui;

	public static LevelConfigAbstract levelAbstract;
	public static GameKind gameKind = GameKind.Campaign;
	public static AllLevels campaigns;
	public static GameConfig config = new GameConfig();
	public static ScenesLogic scenesLogic = new ScenesLogic();
	public static GlobalSetup setup;
	public static ProgressLogic progress;

	public static LevelConfig level
	{
		get { return levelAbstract as LevelConfig; }
		set { levelAbstract = value; }
	}

	public static LevelConfig section
	{
		get { return level; }
	}

	public static GameLogicAbstract gameLogicAbstract
	{
		get { return Live(ref liveGameLogic); }
	}

	public static GameLogic gameLogic
	{
		get { return gameLogicAbstract as GameLogic; }
	}

	public static UnibillPurchaseService paymentService
	{
		get { return Live(ref livePaymentService); }
	}

	public static EditorGui editorGui
	{
		get { return Live(ref liveEditorGui); }
	}

	// The object of the scene found last, or, once it is gone, the one the scene holds now.
	static T Live<T>(ref T found) where T : Object
	{
		if (found == null)
		{
			found = Object.FindObjectOfType<T>();
		}
		return found;
	}
}
