/*
 * Holds one gift record and converts it between JSON and fields. DeserializeJson copies the string
 * fields and date straight across and decodes only type, which falls back to LIFE when it is empty
 * or unparseable. SerializeJson writes a "_t" tag plus each field that is not null or zero.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

public class GiftResponse : RequestDecoder<GiftResponse>
{
    public string sender;

    public string data;

    public string uid;

    public GiftType type;

    public string id;

    public long date;

    public GiftResponse()
    {
    }

    public static GiftResponse Deserialize(string s)
    {
        return GiftResponse.DeserializeJson(JsonObject.Parse(s));
    }

    public static GiftResponse DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }
        GiftResponse giftResponse = new GiftResponse();
        giftResponse.sender = source.GetString("sender");
        giftResponse.data = source.GetString("data");
        giftResponse.uid = source.GetString("uid");
        // LIFE is set before parsing, so any failure in decoding or in Enum.Parse is logged and
        // leaves LIFE as the type.
        giftResponse.type = GiftType.LIFE;
        try
        {
            string decoded = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("type"));
            if (decoded != string.Empty)
            {
                giftResponse.type = (GiftType)Enum.Parse(typeof(GiftType), decoded);
            }
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError("Enum parse error " + ex);
        }
        giftResponse.id = source.GetString("id");
        giftResponse.date = source.GetLong("date");
        // Runs after all fields are set.
        giftResponse.OnDeserialized();
        return giftResponse;
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject.Add("_t", "GiftResponse");
        if (sender != null)
        {
            jsonObject.Add("sender", sender);
        }
        if (data != null)
        {
            jsonObject.Add("data", data);
        }
        if (uid != null)
        {
            jsonObject.Add("uid", uid);
        }
        // type is skipped when its value is zero and date when it is 0, so these keys are absent
        // from the JSON rather than written as zero.
        if (type != 0)
        {
            jsonObject.Add("type", Utils.EncodeNonAsciiCharacters(type.ToString()));
        }
        if (id != null)
        {
            jsonObject.Add("id", id);
        }
        if (date != 0L)
        {
            jsonObject.Add("date", date);
        }
        return jsonObject;
    }
    
    /// <summary>
    /// Leaves out date.
    /// </summary>
    public override string ToString()
    {
        return "GiftResponse: sender: " + sender + "\ndata: " + data + "\nuid: " + uid + "\ntype: " +type + "\n id:" + id;
    }
}
