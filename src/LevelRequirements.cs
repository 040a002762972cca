using System;
using System.Collections.Generic;

/// <summary>
/// What a level on the map asks before it opens: one requirement (Vip, Friends, Time with its amount),
/// or Or / And over the requirements of the list.
/// </summary>
[Serializable]
public class LevelRequirements
{
	public LevelRequirementType type;
	// friends to have, or hours to wait
	public int amount;
	public List<LevelRequirements> requirements = new List<LevelRequirements>();

	public bool IsVip()
	{
		return Find(LevelRequirementType.Vip) != null;
	}

	public bool IsFriends()
	{
		return Find(LevelRequirementType.Friends) != null;
	}

	public bool IsTime()
	{
		return Find(LevelRequirementType.Time) != null;
	}

	public bool FitsVip(Campaign campaign, int index)
	{
		return Wealth.HasEnchant(WealthType.PREMIUM);
	}

	public bool FitsFriends()
	{
		return Friends.GetFriendsCount() >= GetFriends();
	}

	public bool FitsTime(Campaign campaign, int index)
	{
		return Utils.GetUnixTime() >= GetTime(campaign, index);
	}

	public int GetFriends()
	{
		LevelRequirements friends = Find(LevelRequirementType.Friends);
		return friends != null ? friends.amount : 0;
	}

	/// <summary>
	/// The unix time the level opens at: the hours to wait counted from the first time the level was asked for.
	/// </summary>
	public long GetTime(Campaign campaign, int index)
	{
		LevelRequirements time = Find(LevelRequirementType.Time);
		PrefsInt waitStart = new PrefsInt("LevelRequirementTime" + campaign + "_" + index, 0);
		if (waitStart == 0)
		{
			waitStart.SetValue((int)Utils.GetUnixTime());
		}
		return (long)waitStart + (time != null ? time.amount : 0) * 3600L;
	}

	public bool Fits(LevelConfigAbstract levelConfig)
	{
		Campaign campaign = levelConfig.levelParameters.campaign;
		int index = levelConfig.levelParameters.index;
		switch (type)
		{
			case LevelRequirementType.None:
				return true;
			case LevelRequirementType.And:
				return requirements.TrueForAll(r => r.Fits(levelConfig));
			case LevelRequirementType.Or:
				return requirements.Exists(r => r.Fits(levelConfig));
			case LevelRequirementType.Vip:
				return FitsVip(campaign, index);
			case LevelRequirementType.Friends:
				return FitsFriends();
			case LevelRequirementType.Time:
				return FitsTime(campaign, index);
		}
		return false;
	}

	private LevelRequirements Find(LevelRequirementType requirementType)
	{
		if (type == requirementType)
		{
			return this;
		}
		foreach (LevelRequirements requirement in requirements)
		{
			LevelRequirements found = requirement.Find(requirementType);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
