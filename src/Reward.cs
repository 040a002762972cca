/*
 * Holds one reward of a type and amount. Process hands it to the player's rubies, lives, boosters
 * or unlimited-lives time, then refreshes every resource display. ToString gives the text shown
 * for it, such as "+5" with the localized name.
 */
using GameSpace;
using System;
using UnityEngine;

public class Reward
{
	public RewardType rewardType;

	public int amount;

	public ArtifactKind artifactKind;

	public SpellKind boosterType;

	public Reward(RewardType rewardType, int amount)
	{
		this.rewardType = rewardType;
		this.amount = amount;
	}

	/// <summary>
	/// A booster reward always counts one booster: the chained constructor sets the type BOOSTER
	/// and amount 1 before the booster kind is stored.
	/// </summary>
	public Reward(SpellKind boosterType) : this(RewardType.BOOSTER, 1)
	{
		this.boosterType = boosterType;
	}

	// Gives the player what the reward names; false when this reward can't be given
	public bool Process()
	{
		Debug.Log("Giving reward " + this);
		switch (rewardType)
		{
			case RewardType.RUBIES:
				Wealth.AddLocally(WealthType.RUBIES, amount, TransactionType.BonusIncome, DateTime.UtcNow);
				break;
			case RewardType.LIFE:
				Wealth.AddLocally(WealthType.LIVES, amount, TransactionType.LifeGift, DateTime.UtcNow);
				break;
			case RewardType.BOOSTER:
				GlobalLogic.AddBoosterCount(boosterType, amount);
				break;
			// For unlimited lives the amount counts hours, so an amount of 3 gives three hours.
			case RewardType.UNLIMITED_LIVES:
				Wealth.AddUnlimitedLives(TimeSpan.FromHours(amount));
				break;
			default:
				Debug.LogError("Reward " + rewardType + " can't be given");
				return false;
		}
		// This is reached only after a reward was given, so labels refresh only on success.
		GuiBase.UpdateAllResourceListeners();
		return true;
	}

	public override string ToString()
	{
		string name = rewardType.ToString();
		switch (rewardType)
		{
			case RewardType.ITEM:
				name = artifactKind.ToString();
				break;
			case RewardType.BOOSTER:
				name = boosterType.ToString();
				break;
		}
		return "+" + amount + " " + Localization.Get(name);
	}
}
