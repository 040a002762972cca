/*
 * Holds the fields returned with a login, including a list of bonus records, and converts them to
 * and from JSON. DeserializeJson reads the scalar fields directly and builds the bonus list
 * through BonusResponse.DeserializeJson. SerializeJson mirrors it, writing a "_t" tag and skipping
 * fields that are null, false or zero.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;

public class LoginToken : RequestDecoder<LoginToken> {
    public string loginToken;
    public string data;
    public List<BonusResponse> bonuses;
    public bool newAccount;
    /// <summary>
    /// Read with GetLong and written back only when nonzero.
    /// </summary>
    public long nextDayServerTime;
    public bool hasPurchased;

    public LoginToken()
    {
    }

    public static LoginToken Deserialize(string s)
    {
        return LoginToken.DeserializeJson(JsonObject.Parse(s));
    }

    public static LoginToken DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }
        LoginToken loginToken = new LoginToken();
        loginToken.loginToken = source.GetString("loginToken");
        loginToken.data = source.GetString("data");
        // bonuses stays null when the array is absent, and SerializeJson reproduces this by
        // omitting the key, so a missing list and an empty list stay distinct.
        JSONArray array = source.GetArray("bonuses");
        if (array != null)
        {
            loginToken.bonuses = new List<BonusResponse>();
            foreach (JSONValue current in array)
            {
                // An element whose Obj is null gives a null BonusResponse. It is still added, so
                // the list may hold nulls at their original positions.
                BonusResponse item = BonusResponse.DeserializeJson(current.Obj);
                loginToken.bonuses.Add(item);
            }
        }
        loginToken.newAccount = source.GetBoolean("newAccount");
        loginToken.nextDayServerTime = source.GetLong("nextDayServerTime");
        loginToken.hasPurchased = source.GetBoolean("hasPurchased");
        // Called only after the bonus list and all flags are filled.
        loginToken.OnDeserialized();
        return loginToken;
    }
    public override string Serialize()
    {
        return this.SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject.Add("_t", "LoginToken");
        if (this.loginToken != null)
        {
            jsonObject.Add("loginToken", this.loginToken);
        }
        if (this.data != null)
        {
            jsonObject.Add("data", this.data);
        }
        if (this.bonuses != null)
        {
            JSONArray jSONArray = new JSONArray();
            foreach (BonusResponse current in this.bonuses)
            {
                // Null entries are written as JSON null rather than dropped, so the array keeps
                // the list's count and order. For example, [a, null, b] serializes to three
                // elements.
                if (current != null)
                {
                    jSONArray.Add(current.SerializeJson());
                }
                else
                {
                    jSONArray.Add(new JSONValue((JsonObject)null));
                }
            }
            jsonObject.Add("bonuses", jSONArray);
        }
        if (this.newAccount)
        {
            jsonObject.Add("newAccount", this.newAccount);
        }
        if (this.nextDayServerTime != 0L)
        {
            jsonObject.Add("nextDayServerTime", this.nextDayServerTime);
        }
        if (this.hasPurchased)
        {
            jsonObject.Add("hasPurchased", this.hasPurchased);
        }
        return jsonObject;
    }

    /// <summary>
    /// Shows only the token and data, not the bonuses or flags.
    /// </summary>
    public override string ToString()
    {
        return string.Format("LoginToken: {0}, Data: {1}", this.loginToken, this.data);
    }
}
