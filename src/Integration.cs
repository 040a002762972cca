using GameSpace;
using System;
using System.Collections.Generic;
using UnityEngine;

// What the platform integration (The.paymentService) offers the rest of the game
public static class Integration
{
	// Authorized and the save is loaded: the bonuses due on start are given
	public static void OnAuthorizationSuccessSaveReady()
	{
		if (The.config.HasFlag(Flag.LocalBonuses) && BonusSetupAbstract.instance != null)
		{
			BonusSetupAbstract.instance.ProcessBonuses(DateTime.Now);
		}
	}

	// Shows the bonuses received; the daily ones are given here, the others were given by their bonus
	public static void ShowGiftsAndBonusesPopup()
	{
		List<BonusResponse> bonuses = Auth.loginData.bonuses;
		foreach (BonusResponse bonus in bonuses)
		{
			Reward reward = new Reward(bonus.rewardType, bonus.amount);
			reward.artifactKind = bonus.GetArtifactKind();
			reward.boosterType = bonus.GetSpellKind();
			if (bonus.bonusType == BonusType.PER_DAY || bonus.bonusType == BonusType.PER_DAY_CHAINED)
			{
				reward.Process();
			}
			if (!The.config.HasFlag(Flag.SkipGiftPopups))
			{
				SmallItemPopup.ShowPopup(
					IconsHelper.Get(Icons.Gift, IconSize.Normal),
					Localization.Get(bonus.bonusType.ToString()),
					reward.ToString(),
					string.Empty,
					null,
					string.Empty,
					null);
			}
		}
		bonuses.Clear();
	}

	public static bool EnabledLeaderboards()
	{
		return The.paymentService != null && The.paymentService.EnabledLeaderboards();
	}

	public static void ShowLeaderboard(Campaign campaign, int levelIndex)
	{
		The.paymentService.ShowLeaderboard(campaign, levelIndex);
	}
}
