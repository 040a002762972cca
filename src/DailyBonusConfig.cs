/*
 * Holds a per-day bonus table as three parallel lists (amount, reward type, name) indexed by day,
 * converts it to and from JSON, and turns one day's entry into a BonusResponse. DeserializeJson
 * fills each list only when its array is present and then calls OnDeserialized, while
 * SerializeJson writes a "_t" tag plus each non-null list. ToBonusResponse reads the same index
 * from all three lists, so they are expected to line up entry for entry.
 */
using GameSpace;
using UnityEngine;
using System;
using Boomlagoon.JSON;
using Random = System.Random;
using System.Collections.Generic;

public class DailyBonusConfig: RequestDecoder<DailyBonusConfig>
{
    public List<int> amount;
    
    public List<RewardType> rewardType;

    public List<string> name;

    public DailyBonusConfig()
    {
    }

    public static DailyBonusConfig Deserialize(string s)
    {
        JsonObject jsonObject = JsonObject.Parse(s);
        return DeserializeJson(jsonObject);   
    }

    static public DailyBonusConfig DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;

        var result = new DailyBonusConfig();
        var amountArray = source.GetArray("amount");
        // A missing array leaves the list null rather than empty, and SerializeJson then omits
        // that key.
        if (amountArray != null)
        {
            result.amount = new List<int>();
            foreach (JSONValue jsonValue in amountArray)
            {
                // JSON numbers are read as long and narrowed to int.
                int data = (int)jsonValue.Long;
                result.amount.Add(data);
            }
        }
        var rewardTypeArray = source.GetArray("rewardType");
        if (rewardTypeArray != null)
        {
            result.rewardType = new List<RewardType>();
            foreach (JSONValue jsonValue in rewardTypeArray)
            {
                // RUBIES is the fallback: it is kept when the decoded string is empty or when
                // Enum.Parse throws, and the error is only logged, so one bad entry never aborts
                // the whole config.
                RewardType data = RewardType.RUBIES;
                try {
                    string currencyValue = Utils.DecodeEncodedNonAsciiCharacters(jsonValue.Str); 
                    if (currencyValue != string.Empty)
                        data = (RewardType) System.Enum.Parse( typeof( RewardType ), currencyValue );
                } catch (Exception e) {
                    Debug.LogError("Enum parse error " + e);
                }
                result.rewardType.Add(data);
            }
        }
        var nameArray = source.GetArray("name");
        if (nameArray != null)
        {
            result.name = new List<string>();
            foreach (JSONValue jsonValue in nameArray)
            {
                string data = jsonValue.Str;
                result.name.Add(data);
            }
        }
        result.OnDeserialized();
        return result;
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        var json = new JsonObject();
        json.Add("_t", "DailyBonusConfig");
        if (this.amount != null)
        {
            var amountArray = new JSONArray();
            foreach (int item in this.amount)
            {
                amountArray.Add(item);
            }
            json.Add("amount", amountArray);
        }
        if (this.rewardType != null)
        {
            var rewardTypeArray = new JSONArray();
            foreach (RewardType item in this.rewardType)
            {
                // Written as the enum member name, the form Enum.Parse expects when reading it
                // back.
                rewardTypeArray.Add(item.ToString());
            }
            json.Add("rewardType", rewardTypeArray);
        }
        if (this.name != null)
        {
            var nameArray = new JSONArray();
            foreach (string item in this.name)
            {
                nameArray.Add(item);
            }
            json.Add("name", nameArray);
        }


        return json;
    }

    public BonusResponse ToBonusResponse(int day) {
        // Valid days run from 0 to amount.Count - 1; with seven amounts, day 6 is the last, and
        // day 7 logs an error and returns null.
        if (day < 0 || day >= amount.Count) {
            Debug.LogError("Day out of range: " + day + "Should be from 0 to " + amount.Count);
            return null;
        }

        // Every field comes from the same index, e.g. day 2 gives rewardType[2], amount[2] and
        // name[2].
        var response = new BonusResponse( ) {
            bonusType = BonusType.PER_DAY_CHAINED,
            day = day,
            rewardType = rewardType[day],
            amount = amount[day],
            name = name[day],
        };
        return response;
    }
}
