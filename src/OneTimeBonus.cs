/*
 * A single-reward bonus that, when processed, is added to the login bonus list, triggers the gifts
 * popup and then calls Process on its reward; the day-based lookup returns null.
 */
using GameSpace;
public class OneTimeBonus : Bonus
{

    public Reward reward;

    public OneTimeBonus(string bonusId, Reward reward)
    {
        this.bonusType = BonusType.ONE_TIME;
        this.bonusId = bonusId;
        this.reward = reward;
    }

    public override Reward GetReward()
    {
        return reward;
    }

    public override Reward GetReward(int day)
    {
        return null;
    }

    public override void Process(BonusHistoryHolder historyHolder)
    {
        Auth.loginData.bonuses.Add(BonusResponse.GetAsBonusResponse(this));
		Integration.ShowGiftsAndBonusesPopup ();
        this.reward.Process();
    }
}
