/*
 * Carries one bonus reward as a flat record that is built either from game-side Bonus and Reward
 * objects or from a JSON object, and that writes itself back to JSON. The constructors copy the
 * amount and types from the reward and keep the item or booster kind as text in name.
 * GetArtifactKind and GetSpellKind turn that text back into enum values. DeserializeJson falls
 * back to PER_DAY and RUBIES when an enum string is empty or fails to parse. SerializeJson leaves
 * out every field still at its zero, false or null value.
 */
using GameSpace;
using System;
using Boomlagoon.JSON;
using UnityEngine;

public class BonusResponse : RequestDecoder<BonusResponse>
{
    public BonusType bonusType;

    public RewardType rewardType;

    public bool completed;

    public int amount;

    public string name;

    public int day;

    public DailyBonusConfig config;

    public BonusResponse()
    {
    }

    /// <summary>
    /// Wraps the reward in a OneTimeBonus with an empty first argument so the two-argument
    /// constructor has a Bonus to take bonusType from.
    /// </summary>
    public BonusResponse(Reward reward) : this(new OneTimeBonus(string.Empty, reward), reward)
    {
    }

    /// <summary>
    /// completed is set true for every record built this way. name is filled only for ITEM and
    /// BOOSTER rewards; for any other reward type it stays null, and SerializeJson then leaves the
    /// key out.
    /// </summary>
    public BonusResponse(Bonus bonus, Reward reward)
    {
        amount = reward.amount;
        bonusType = bonus.bonusType;
        completed = true;
        rewardType = reward.rewardType;
        switch (rewardType)
        {
            case RewardType.ITEM:
                name = reward.artifactKind.ToString();
                break;
            case RewardType.BOOSTER:
                name = reward.boosterType.ToString();
                break;
        }
    }

    public BonusResponse(Bonus bonus, Reward reward, int day) : this(bonus, reward)
    {
        this.day = day;
    }

    /// <summary>
    /// Parses the text with JsonObject.Parse and hands the result to DeserializeJson, which returns
    /// null when given a null object.
    /// </summary>
    public static BonusResponse Deserialize(string s)
    {
        return BonusResponse.DeserializeJson(JsonObject.Parse(s));
    }

    public static BonusResponse DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }
        BonusResponse bonusResponse = new BonusResponse();

        // The default is set before the try, so an empty string, an unknown name or any exception
        // from decoding leaves PER_DAY in place. Enum.Parse here is case-sensitive.
        bonusResponse.bonusType = BonusType.PER_DAY;
        try
        {
            string decoded = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("bonusType"));
            if (decoded != string.Empty)
            {
                bonusResponse.bonusType = (BonusType)Enum.Parse(typeof(BonusType), decoded);
            }
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError("Enum parse error " + ex);
        }

        // Same fallback pattern as bonusType: RUBIES stays unless a non-empty decoded name parses.
        bonusResponse.rewardType = RewardType.RUBIES;
        try
        {
            string decoded = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("rewardType"));
            if (decoded != string.Empty)
            {
                bonusResponse.rewardType = (RewardType)Enum.Parse(typeof(RewardType), decoded);
            }
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError("Enum parse error " + ex);
        }
        bonusResponse.completed = source.GetBoolean("completed");
        bonusResponse.amount = (int)source.GetLong("amount");
        bonusResponse.name = source.GetString("name");
        bonusResponse.day = (int)source.GetLong("day");
        JsonObject jsonObject = source.GetObject("config");
        if (jsonObject != null)
        {
            // config stays null when the nested object is absent, and SerializeJson then omits it.
            bonusResponse.config = DailyBonusConfig.DeserializeJson(jsonObject);
        }
        // Called last, after every field and the nested config are assigned.
        bonusResponse.OnDeserialized();
        return bonusResponse;
    }

    public override string Serialize()
    {
        return this.SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject jsonObject = new JsonObject();
        // The class name is written under "_t", but DeserializeJson never reads that key.
        jsonObject.Add("_t", "BonusResponse");
        // An enum value of zero, false, 0 and null are all omitted, so a field at its default does
        // not appear in the output at all.
        if (bonusType != 0)
        {
            jsonObject.Add("bonusType", Utils.EncodeNonAsciiCharacters(bonusType.ToString()));
        }
        if (rewardType != 0)
        {
            jsonObject.Add("rewardType", Utils.EncodeNonAsciiCharacters(rewardType.ToString()));
        }
        if (completed)
        {
            jsonObject.Add("completed", completed);
        }
        if (amount != 0)
        {
            jsonObject.Add("amount", amount);
        }
        if (name != null)
        {
            jsonObject.Add("name", name);
        }
        if (day != 0)
        {
            jsonObject.Add("day", day);
        }
        if (config != null)
        {
            jsonObject.Add("config", config.SerializeJson());
        }
        return jsonObject;
    }

    public override string ToString()
    {
        return string.Format("BonusType: {0}, RewardType: {1}, Completed: {2}, Amount: {3}, Name: {4}, Day: {5}", bonusType, rewardType, completed, amount, name, day);
    }

    /// <summary>
    /// Returns None for any reward type other than ITEM. Otherwise it parses name ignoring case,
    /// and it throws if name is null or matches no ArtifactKind member.
    /// </summary>
    public ArtifactKind GetArtifactKind()
    {
        if (rewardType != RewardType.ITEM)
        {
            return ArtifactKind.None;
        }
        return (ArtifactKind)Enum.Parse(typeof(ArtifactKind), name, true);
    }

    /// <summary>
    /// Same scheme as GetArtifactKind, but for BOOSTER rewards and SpellKind.
    /// </summary>
    public SpellKind GetSpellKind()
    {
        if (rewardType != RewardType.BOOSTER)
        {
            return SpellKind.None;
        }
        return (SpellKind)Enum.Parse(typeof(SpellKind), name, true);
    }

    /// <summary>
    /// Throws NotImplementedException when bonus.GetReward() returns null, so callers must pass
    /// only bonuses that yield a reward.
    /// </summary>
    public static BonusResponse GetAsBonusResponse(Bonus bonus)
    {
        Reward reward = bonus.GetReward();
        if (reward == null)
        {
            throw new NotImplementedException("Bonus" + bonus.bonusId + " cannot be converted to BonusResponse");
        }
        return new BonusResponse(bonus, reward);
    }

    /// <summary>
    /// Same as the overload above but asks GetReward for the given day and stores that day in the
    /// result.
    /// </summary>
    public static BonusResponse GetAsBonusResponse(Bonus bonus, int day)
    {
        Reward reward = bonus.GetReward(day);
        if (reward == null)
        {
            throw new NotImplementedException("Bonus" + bonus.bonusId + " cannot be converted to BonusResponse for day " + day);
        }
        return new BonusResponse(bonus, reward, day);
    }

    /// <summary>
    /// Only unlimited-lives rewards count their amount as hours. For example, amount 24 with
    /// UNLIMITED_LIVES gives 24, while 24 rubies gives 0.
    /// </summary>
    public int GetHours()
    {
        if (rewardType == RewardType.UNLIMITED_LIVES)
        {
            return amount;
        }
        return 0;
    }
}
