/*
 * Enum helpers for spell stacking, a campaign's position among its values, and a shared
 * race-to-monster table.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public static class EnumHelper
{
	public static bool Stackable(this SpellKind spellKind)
	{
		switch (spellKind)
		{
			case SpellKind.AddMoves:
			case SpellKind.AddTime:
				return false;
		}
		return true;
	}

	/// <summary>
	/// Returns c's index in Enum.GetValues order, which sorts by underlying value, or 0 when c is
	/// not found.
	/// </summary>
	public static int CampaignToInt(Campaign c)
	{
		int i = 0;
		foreach (Campaign campaign in Enum.GetValues(typeof(Campaign)))
		{
			if (c == campaign)
				return i;
			++i;
		}
		return 0;
	}

	public static Dictionary<Race, MonsterKind> RaceMonsterKinds = new Dictionary<Race, MonsterKind>();
}
