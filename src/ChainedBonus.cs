/*
 * A bonus with one reward per chained day; Process picks the player's current day and queues the
 * bonus for display.
 */
using GameSpace;
using System.Collections.Generic;

public class ChainedBonus : Bonus
{

    public List<Reward> rewards;
    
    public int days;

    public ChainedBonus(string bonusId, List<Reward> rewards, int days)
    {
        this.bonusType = BonusType.PER_DAY_CHAINED;
        this.bonusId = bonusId;
        this.rewards = rewards;
        this.days = days;
    }

    public override Reward GetReward()
    {
        return null;
    }

    public override Reward GetReward(int day)
    {
        // day is a zero-based index and must be below rewards.Count.
        return rewards[day];
    }

    public override void Process(BonusHistoryHolder historyHolder)
    {
        var chainedUseActual = 0;

        var history = historyHolder.GetHistory(bonusId);

        // Saved progress is kept only within 1 to days minus 1; with days 5, chainedUse 5 restarts
        // at 0.
        if (history != null && history.chainedUse > 0 && history.chainedUse < days)
        {
            chainedUseActual = history.chainedUse;
        }
        
        Auth.loginData.bonuses.Add(BonusResponse.GetAsBonusResponse(this, chainedUseActual));
		Integration.ShowGiftsAndBonusesPopup ();
    }

}
