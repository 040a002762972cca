using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// Collects the game's analytics events and sends them to the game server in batches.
public static class StatisticCollector
{
	public const int BatchSize = 10;

	private static string userId;
	private static List<AbstractRequest> collected = new List<AbstractRequest>();

	public static void SetUserId(string id)
	{
		userId = id;
	}

	// Fills in who, when and where, and keeps the event for the next batch
	public static void Add(GameStat stat)
	{
		stat.id = userId;
		stat.time = Utils.UnixTimeMillis();
		stat.eventDate = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
		stat.sceneName = SceneManager.GetActiveScene().name;
		stat.sceneTime = Time.timeSinceLevelLoad;
		stat.platform = Application.platform.ToString();
		stat.rubies = Wealth.Get(WealthType.RUBIES);
		stat.levelsVersion = PlayerPrefs.GetInt(PrefsKind.levelsVersion.ToString());
		if (The.levelAbstract != null)
		{
			stat.levelName = The.levelAbstract.levelParameters.campaign + "_" + The.levelAbstract.levelParameters.index;
		}
		collected.Add(stat);
	}

	// Sends the events once a batch is full
	public static void Apply()
	{
		if (collected.Count >= BatchSize)
		{
			Flush();
		}
	}

	// Sends every event collected so far; they wait for the player's authorization, and are kept again when the server can't take them
	public static void Flush()
	{
		if (collected.Count == 0 || Auth.currentAuth == null)
		{
			return;
		}
		List<AbstractRequest> batch = collected;
		collected = new List<AbstractRequest>();
		Server.SendPostRequestArray(Server.WrapRequest(batch[0]), batch, null, (WWWRequest request) =>
		{
			collected.InsertRange(0, batch);
		});
	}
}
