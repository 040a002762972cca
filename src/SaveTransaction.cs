/*
 * Records local and remote save hashes with a description and a date, and converts them to and
 * from JSON. Unlike the other records here, it has no base class, writes no "_t" tag and calls no
 * post-deserialization hook. The date is written and parsed with the invariant culture, so the
 * text is the same on any device locale.
 */
using System;
using System.Globalization;
using Boomlagoon.JSON;
using UnityEngine;

public class SaveTransaction
{
    public string LocalSaveHash;

    public string LocalDescription;

    public string RemoteSaveHash;

    /// <summary>
    /// Set to the current local time at construction. A deserialized record whose Date is missing,
    /// empty or unparseable therefore keeps the time it was created.
    /// </summary>
    public DateTime Date = DateTime.Now;

    public SaveTransaction()
    {
    }

    public static SaveTransaction Deserialize(string s)
    {
        return SaveTransaction.DeserializeJson(JsonObject.Parse(s));
    }

    public static SaveTransaction DeserializeJson(JsonObject source)
    {
        if (source == null)
        {
            return null;
        }
        SaveTransaction saveTransaction = new SaveTransaction();
        saveTransaction.LocalSaveHash = source.GetString("LocalSaveHash");
        saveTransaction.LocalDescription = source.GetString("LocalDescription");
        saveTransaction.RemoteSaveHash = source.GetString("RemoteSaveHash");
        // Only FormatException is caught. The bad value is logged and Date keeps its constructor
        // value.
        if (!string.IsNullOrEmpty(source.GetString("Date")))
        {
            try
            {
                saveTransaction.Date = DateTime.Parse(source.GetString("Date"), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                UnityEngine.Debug.Log("Wrong date format: " + source.GetString("Date"));
            }
        }
        return saveTransaction;
    }

    public string Serialize()
    {
        return this.SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        JsonObject jsonObject = new JsonObject();
        if (this.LocalSaveHash != null)
        {
            jsonObject.Add("LocalSaveHash", this.LocalSaveHash);
        }
        if (this.LocalDescription != null)
        {
            jsonObject.Add("LocalDescription", this.LocalDescription);
        }
        if (this.RemoteSaveHash != null)
        {
            jsonObject.Add("RemoteSaveHash", this.RemoteSaveHash);
        }
        // Date starts at DateTime.Now, so this check skips the key only when Date was explicitly
        // set to the default value.
        if (this.Date != default(DateTime))
        {
            // Invariant-culture ToString gives a form like "MM/dd/yyyy HH:mm:ss", so fractional
            // seconds are not kept across a round trip.
            jsonObject.Add("Date", this.Date.ToString(CultureInfo.InvariantCulture));
        }
        return jsonObject;
    }

    public override string ToString()
    {
        return string.Format("LocalSaveHash: {0}, LocalDescription: {1}, RemoteSaveHash: {2}, Date: {3}", this.LocalSaveHash, this.LocalDescription, this.RemoteSaveHash, this.Date);
    }
}
