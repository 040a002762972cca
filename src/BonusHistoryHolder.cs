/*
 * Loads the bonus history kept in PlayerPrefs as JSON and counts today as whole days since the
 * Unix epoch, so consecutive calendar days differ by exactly 1. Callers ask whether a bonus is
 * available and mark it used. Each SetUsed writes the whole history back at once.
 */
using GameSpace;
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;

// The player's bonus history as of one day: per bonus, the day it was last taken and how many days of its chain are taken
public class BonusHistoryHolder
{
	public class BonusHistory
	{
		public string bonusId;

		public int chainedUse;

		public int lastDay;
	}

	private Dictionary<string, BonusHistory> histories = new Dictionary<string, BonusHistory>();

	private PrefsString prefs;

	private int today;

	public BonusHistoryHolder(DateTime now)
	{
		today = (int)(now.Date - new DateTime(1970, 1, 1)).TotalDays;
		prefs = new PrefsString(PrefsKind.bonusHistory.ToString(), string.Empty);
		JsonObject source = JsonObject.Parse(prefs);
		// When nothing is parsed, the history stays empty, so every bonus counts as available.
		if (source == null)
		{
			return;
		}
		foreach (KeyValuePair<string, JSONValue> pair in source)
		{
			BonusHistory history = new BonusHistory();
			history.bonusId = pair.Key;
			history.chainedUse = (int)pair.Value.Obj.GetLong("chainedUse");
			history.lastDay = (int)pair.Value.Obj.GetLong("lastDay");
			// a day missed breaks the chain
			if (history.lastDay < today - 1)
			{
				history.chainedUse = 0;
			}
			histories[history.bonusId] = history;
		}
	}

	public BonusHistory GetHistory(string bonusId)
	{
		BonusHistory history;
		return histories.TryGetValue(bonusId, out history) ? history : null;
	}

	// A one-time bonus is given once ever, the others once a day
	public bool IsAvailable(Bonus bonus)
	{
		BonusHistory history = GetHistory(bonus.bonusId);
		if (history == null)
		{
			return true;
		}
		if (bonus.bonusType == BonusType.ONE_TIME)
		{
			return false;
		}
		// A daily bonus taken today stays unavailable until the day count moves on.
		return history.lastDay < today;
	}

	public void SetUsed(Bonus bonus)
	{
		BonusHistory history = GetHistory(bonus.bonusId);
		if (history == null)
		{
			history = new BonusHistory();
			history.bonusId = bonus.bonusId;
			histories[bonus.bonusId] = history;
		}
		ChainedBonus chainedBonus = bonus as ChainedBonus;
		if (chainedBonus != null)
		{
			// The chain counts 1 to days and wraps. With 7 days, use 3 becomes 4, use 7 goes back
			// to 1, and a broken chain (0) starts again at 1.
			history.chainedUse = history.chainedUse % chainedBonus.days + 1;
		}
		history.lastDay = today;
		Save();
	}

	private void Save()
	{
		// Rebuilt from every history, keyed by bonus id, and stored whole over the old prefs
		// value.
		JsonObject json = new JsonObject();
		foreach (BonusHistory history in histories.Values)
		{
			JsonObject item = new JsonObject();
			item.Add("chainedUse", history.chainedUse);
			item.Add("lastDay", history.lastDay);
			json.Add(history.bonusId, item);
		}
		prefs.SetValue(json.ToString());
	}
}
