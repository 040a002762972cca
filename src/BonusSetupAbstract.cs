using GameSpace;
using System;
using UnityEngine;

public abstract class BonusSetupAbstract : MonoBehaviour
{
	public static BonusSetupAbstract instance;

	public abstract Bonus GetBonus(BonusKind bonusKind);

	public abstract Bonus GetHiddenBonus(string bonusId);

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	// The bonuses given on start: the registration bonus once, the chained bonus once a day, and to a VIP (the premium account) the VIP bonus once a day
	public void ProcessBonuses(DateTime now)
	{
		BonusHistoryHolder historyHolder = new BonusHistoryHolder(now);
		ProcessBonus(GetBonus(BonusKind.RegistrationBonus), historyHolder);
		ProcessBonus(GetBonus(BonusKind.ChainedBonus), historyHolder);
		if (Wealth.HasEnchant(WealthType.PREMIUM))
		{
			ProcessBonus(GetBonus(BonusKind.VipBonusRubies), historyHolder);
		}
	}

	public bool ProcessBonus(Bonus bonus, BonusHistoryHolder historyHolder)
	{
		if (bonus == null || !historyHolder.IsAvailable(bonus))
		{
			return false;
		}
		Debug.Log("Processing bonus " + bonus.bonusId);
		bonus.Process(historyHolder);
		historyHolder.SetUsed(bonus);
		return true;
	}
}
