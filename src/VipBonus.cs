/*
 * A VIP bonus with one reward; Process just calls the reward's own Process, and the day-based
 * lookup returns null.
 */
using GameSpace;
public class VipBonus : Bonus
{
    public Reward reward;

    public VipBonus(string bonusId, Reward reward)
    {
        this.bonusType = BonusType.VIP;
        this.bonusId = bonusId;
        this.reward = reward;
    }

    public override Reward GetReward()
    {
        return this.reward;
    }

    public override Reward GetReward(int day)
    {
        return null;
    }

    public override void Process(BonusHistoryHolder historyHolder)
    {
        this.reward.Process();
    }
}
