/*
 * Counts the player's boosters in two pools: owned ones, stored in a PrefsInt per spell kind, and
 * temporary ones for the current level, held in memory. The count is the sum of both, and
 * consuming takes from the temporary pool first. Completing a level for the first time adds its
 * free boosters to the owned pool. With cheats on, F9 adds one of every booster.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GlobalLogic
{
	static readonly SpellKind[] gameBoosters =
	{
		SpellKind.TimeFreeze, SpellKind.Shuffle, SpellKind.Joker, SpellKind.Mega,
		SpellKind.Killer, SpellKind.AddMoves, SpellKind.AddTime, SpellKind.BestHint
	};

	// boosters given for the current level only (tutorial), used before the player's own
	static readonly Dictionary<SpellKind, int> tempBoosters = new Dictionary<SpellKind, int>();

	static PrefsInt GetOwnBoosters(SpellKind spellKind)
	{
		// The key is "Booster" joined with the spell kind's name, and 0 is passed as the default.
		return new PrefsInt("Booster" + spellKind, 0);
	}

	static int GetTempBoosterCount(SpellKind spellKind)
	{
		int count;
		return tempBoosters.TryGetValue(spellKind, out count) ? count : 0;
	}

	public static int GetBoosterCount(SpellKind spellKind)
	{
		return GetTempBoosterCount(spellKind) + GetOwnBoosters(spellKind);
	}

	public static void AddBoosterCount(SpellKind spellKind, int count)
	{
		PrefsInt own = GetOwnBoosters(spellKind);
		own.SetValue(own + count);
	}

	public static void ConsumeBoosterCount(SpellKind spellKind, int count, out bool used)
	{
		// All or nothing: with 1 temporary and 1 owned, consuming 3 changes nothing and sets used
		// to false, while consuming 2 takes one from each pool.
		used = GetBoosterCount(spellKind) >= count;
		if (!used)
		{
			return;
		}
		int fromTemp = Mathf.Min(count, GetTempBoosterCount(spellKind));
		if (fromTemp > 0)
		{
			tempBoosters[spellKind] = GetTempBoosterCount(spellKind) - fromTemp;
		}
		if (count > fromTemp)
		{
			PrefsInt own = GetOwnBoosters(spellKind);
			own.SetValue(own - (count - fromTemp));
		}
	}

	public static void AddTempBooster(SpellKind spellKind, int count)
	{
		tempBoosters[spellKind] = GetTempBoosterCount(spellKind) + count;
	}

	public static void ClearTempBoosters()
	{
		tempBoosters.Clear();
	}

	// the free boosters of a level are the player's own once it is completed for the first time
	public static void ApplyReward(LevelConfig level, bool justCompleted)
	{
		if (justCompleted && level.freeBoosters != null)
		{
			foreach (BoosterCount boosterCount in level.freeBoosters)
			{
				AddBoosterCount(boosterCount.spellKind, boosterCount.count);
			}
		}
	}

	public static void Cheats()
	{
		if (!GlobalSetup.cheats)
		{
			return;
		}
		if (Utils.GetKeyDown(KeyCode.F9))
		{
			foreach (SpellKind spellKind in gameBoosters)
			{
				AddBoosterCount(spellKind, 1);
			}
			Debug.Log("Cheat: one more of every booster");
		}
	}
}
