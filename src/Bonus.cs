/*
 * Base type for bonuses: an id, a type, reward lookup and history-aware processing.
 */
using GameSpace;
public abstract class Bonus
{
    public string bonusId;
    
    public BonusType bonusType;

    public abstract Reward GetReward();

    public abstract Reward GetReward(int day);

    public abstract void Process(BonusHistoryHolder historyHolder);
}
