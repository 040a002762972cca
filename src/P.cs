/*
 * Reads and writes a JSON record holding a list of gift records, a list of bonus records, sl and
 * analytics. Each list is built element by element through GiftResponse.DeserializeJson and
 * BonusResponse.DeserializeJson. It is written back through their SerializeJson methods, under the
 * "_t" tag "P".
 */
using System.Collections.Generic;
using Boomlagoon.JSON;

public class P : RequestDecoder<P>
{
    public List<GiftResponse> gifts;

    public int sl;

    public string analytics;

    public List<BonusResponse> bonuses;

    public P()
    {
    }

    public static P Deserialize(string s)
    {
        return P.DeserializeJson(JsonObject.Parse(s));
    }

    public static P DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }
        P p = new P();
        // gifts is left null when the array is absent. Each element is converted even when its Obj
        // is null, which adds a null entry.
        JSONArray array = source.GetArray("gifts");
        if (array != null)
        {
            p.gifts = new List<GiftResponse>();
            foreach (JSONValue current in array)
            {
                GiftResponse item = GiftResponse.DeserializeJson(current.Obj);
                p.gifts.Add(item);
            }
        }
        // Read as a long and cast to int; written back only when nonzero.
        p.sl = (int)source.GetLong("sl");
        p.analytics = source.GetString("analytics");
        // bonuses follows the same rules as gifts.
        JSONArray array2 = source.GetArray("bonuses");
        if (array2 != null)
        {
            p.bonuses = new List<BonusResponse>();
            foreach (JSONValue current2 in array2)
            {
                BonusResponse item2 = BonusResponse.DeserializeJson(current2.Obj);
                p.bonuses.Add(item2);
            }
        }
        // Called after both lists and the scalar fields are filled.
        p.OnDeserialized();
        return p;
    }

    public override string Serialize()
    {
        return this.SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject.Add("_t", "P");
        if (this.gifts != null)
        {
            JSONArray jSONArray = new JSONArray();
            foreach (GiftResponse current in this.gifts)
            {
                // Null entries become JSON null values, so the array keeps the same length and
                // order as the list.
                if (current != null)
                {
                    jSONArray.Add(current.SerializeJson());
                }
                else
                {
                    jSONArray.Add(new JSONValue((JsonObject)null));
                }
            }
            jsonObject.Add("gifts", jSONArray);
        }
        if (this.sl != 0)
        {
            jsonObject.Add("sl", this.sl);
        }
        if (this.analytics != null)
        {
            jsonObject.Add("analytics", this.analytics);
        }
        // Same as gifts: the key is omitted when the list is null, and null entries stay in place
        // as JSON null.
        if (this.bonuses != null)
        {
            JSONArray jSONArray2 = new JSONArray();
            foreach (BonusResponse current2 in this.bonuses)
            {
                if (current2 != null)
                {
                    jSONArray2.Add(current2.SerializeJson());
                }
                else
                {
                    jSONArray2.Add(new JSONValue((JsonObject)null));
                }
            }
            jsonObject.Add("bonuses", jSONArray2);
        }
        return jsonObject;
    }
}
