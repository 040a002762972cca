// Unity's part of a run: starts the Loader scene as the player would, answers each scene load by building it, and carries out the player's commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Host
{
	// Frames a command lets pass after it, so that what it started has played out (30 frames a second).
	public const int SettleFrames = 90;

	// --test: the Game scene's GameLogic runs the level's recorded test (its test flag, set in the scene as a developer ticks it).
	public static bool test;

	public static void Start(params string[] args)
	{
		PlayerLoop.Reset();
		test = Array.IndexOf(args, "--test") >= 0;
		SceneManager.sceneLoaded += SceneBuilder.Build;
		SceneBuilder.Build(SceneManager.GetActiveScene(), LoadSceneMode.Single);
		PlayerLoop.Frame();

		int level = Array.IndexOf(args, "--level");
		if (level >= 0 && level + 1 < args.Length)
		{
			RunUntil(() => SceneManager.GetActiveScene().buildIndex != (int)Scenes.Loader, 600);
			Run("level " + args[level + 1]);
		}
	}

	// Carries out one command; returns what it has to say, or null.
	public static string Run(string command)
	{
		string[] words = command.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return null;
		}
		int[] numbers = words.Skip(1).Select(w => int.TryParse(w, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) ? n : 0).ToArray();
		switch (words[0])
		{
			case "wait":
				PlayerLoop.Run(numbers.Length > 0 ? numbers[0] : 30);
				return null;
			case "show":
				return null;
			case "quit":
				Application.Quit();
				return null;
			case "tap":
				if (numbers.Length < 2) return "tap COLUMN ROW";
				return Touch(numbers[0], numbers[1], numbers[0], numbers[1]);
			case "drag":
				if (numbers.Length < 4) return "drag COLUMN ROW COLUMN ROW";
				return Touch(numbers[0], numbers[1], numbers[2], numbers[3]);
			case "click":
				if (words.Length < 2) return "click NAME";
				return Click(string.Join(" ", words.Skip(1)));
			case "level":
				if (numbers.Length < 1) return "level NUMBER [CAMPAIGN]";
				return StartLevel(numbers[0], words.Length > 2 ? words[2] : Campaign.FirstCampaign.ToString());
			case "screen":
				if (numbers.Length < 2) return "screen WIDTH HEIGHT";
				Screen.SetResolution(numbers[0], numbers[1], true);
				PlayerLoop.Run(2);
				return null;
			case "slide":
				UIProgressBar slider = Object.FindObjectsOfType<UIProgressBar>().LastOrDefault(b => words.Length > 2 && b.name == words[1] && b.gameObject.activeInHierarchy);
				float value;
				if (slider == null || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return "slide NAME VALUE (a slider shown, 0 to 1)";
				slider.value = value;
				PlayerLoop.Run(SettleFrames);
				return null;
			case "key":
				KeyCode key;
				if (words.Length < 2 || !Enum.TryParse(words[1], out key)) return "key NAME (F5, Escape...)";
				Input.SetKey(key, true);
				PlayerLoop.Frame();
				Input.SetKey(key, false);
				PlayerLoop.Run(SettleFrames);
				return null;
			case "screenshot":
				foreach (ScreenshotEditor editor in Object.FindObjectsOfType<ScreenshotEditor>()) editor.start = true;
				PlayerLoop.Frame();
				return null;
			case "editor":
				ServerLevels.admin = words.Contains("admin");
				RunUntil(() => SceneManager.GetActiveScene().buildIndex != (int)Scenes.Loader, 600);
				SceneManager.LoadScene((int)Scenes.Editor);
				PlayerLoop.Run(2);
				return null;
			case "gui":
				if (numbers.Length < 2) return "gui X Y [right]";
				GUI.Click(new Vector2(numbers[0], numbers[1]), words.Contains("right") ? 1 : 0);
				PlayerLoop.Run(SettleFrames);
				return null;
			case "type":
				if (words.Length < 4) return "type X Y TEXT";
				GUI.Type(new Vector2(numbers[0], numbers[1]), string.Join(" ", words.Skip(3)));
				PlayerLoop.Run(SettleFrames);
				return null;
			case "push":
				if (words.Length < 2) return "push MESSAGE (a push message's data, as JSON)";
				FCMBridge.OnMessageReceived(command.Trim().Substring(words[0].Length).Trim());
				PlayerLoop.Run(SettleFrames);
				return null;
			default:
				return "unknown command: " + words[0] + " (wait N, tap C R, drag C R C R, click NAME, slide NAME V, key NAME, level N [CAMPAIGN], screen W H, screenshot, editor [admin], gui X Y [right], type X Y TEXT, push MESSAGE, show, quit)";
		}
	}

	public static void RunUntil(Func<bool> done, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
		{
			PlayerLoop.Frame();
		}
	}

	// A finger on one board cell, moved to another (or lifted where it went down).
	static string Touch(int column, int row, int toColumn, int toRow)
	{
		GameObject from = GameObject.Find(column + "x" + row);
		GameObject to = GameObject.Find(toColumn + "x" + toRow);
		if (from == null || to == null || Camera.main == null)
		{
			return "no board cell there";
		}
		Input.mousePosition = Camera.main.WorldToScreenPoint(from.transform.position);
		Input.SetMouseButton(0, true);
		PlayerLoop.Frame();
		Input.mousePosition = Camera.main.WorldToScreenPoint(to.transform.position);
		PlayerLoop.Frame();
		Input.SetMouseButton(0, false);
		PlayerLoop.Run(SettleFrames);
		return null;
	}

	// A tap on the named object that can be pressed, the topmost (latest) one where there are several.
	static string Click(string name)
	{
		GameObject target = Object.FindObjectsOfType<Transform>()
			.Select(t => t.gameObject)
			.Where(go => go.name == name && go.activeInHierarchy && (go.GetComponent<Collider>() != null || go.GetComponent<UIButton>() != null))
			.LastOrDefault();
		if (target == null)
		{
			return "nothing to click named " + name;
		}
		if (target.GetComponent<UIButton>() == null)
		{
			target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}
		UICamera.Click(target);
		PlayerLoop.Run(SettleFrames);
		return null;
	}

	// The game's own way of starting a level, as a level button on the world map does.
	static string StartLevel(int number, string campaignName)
	{
		Campaign campaign;
		LevelConfigAbstract level = The.campaigns != null && Enum.TryParse(campaignName, out campaign) ? The.campaigns.GetLevel(campaign, number) : null;
		if (level == null)
		{
			return "no level " + number + " in " + campaignName;
		}
		WorldMapLogic.StartLevel(level);
		PlayerLoop.Run(SettleFrames);
		return null;
	}
}
