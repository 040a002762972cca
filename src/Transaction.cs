/*
 * Records a change to one wealth type as a delta, a resulting balance and a transaction-type
 * label, and converts these to and from JSON. The typed constructor stores the label as the
 * TransactionType name, and deserialization reads it back as plain text. Reading url throws, so
 * this request supplies no address of its own.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;

public class Transaction : AbstractRequest
{
    public WealthType type;

    public int delta;

    public int balance;

    public string txType;

    public Transaction()
    {
    }

    public Transaction(WealthType type, int delta, int balance, TransactionType txType)
    {
        this.type = type;
        this.delta = delta;
        this.balance = balance;
        this.txType = txType.ToString();
    }

    public static Transaction Deserialize(string s)
    {
        return Transaction.DeserializeJson(JsonObject.Parse(s));
    }

    public static Transaction DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }
        Transaction transaction = new Transaction();
        // default(WealthType) is the zero value, which SerializeJson also omits, so a zero type
        // survives a round trip. The type string is decoded before Enum.Parse, while txType is
        // read undecoded.
        transaction.type = default(WealthType);
        try
        {
            string decoded = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("type"));
            if (decoded != string.Empty)
            {
                transaction.type = (WealthType)Enum.Parse(typeof(WealthType), decoded);
            }
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError("Enum parse error " + ex);
        }
        transaction.delta = (int)source.GetLong("delta");
        transaction.balance = (int)source.GetLong("balance");
        transaction.txType = source.GetString("txType");
        // Unlike the RequestDecoder records, this returns without calling OnDeserialized.
        return transaction;
    }

    public override string Serialize()
    {
        return this.SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject jsonObject = new JsonObject();
        // Every field is written only when it is nonzero or non-null, after the "_t" tag.
        jsonObject.Add("_t", "Transaction");
        if (type != 0)
        {
            jsonObject.Add("type", Utils.EncodeNonAsciiCharacters(type.ToString()));
        }
        if (delta != 0)
        {
            jsonObject.Add("delta", delta);
        }
        if (balance != 0)
        {
            jsonObject.Add("balance", balance);
        }
        if (txType != null)
        {
            jsonObject.Add("txType", txType);
        }
        return jsonObject;
    }

    public override string url
    {
        get
        {
            // Any read of url throws NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
