/*
 * Pairs a local and a remote save hash, read from and written to JSON with a "_t" tag of
 * SaveProgressState; DeserializeJson calls OnDeserialized after filling both.
 */
using UnityEngine;
using System;
using Boomlagoon.JSON;
using Random = System.Random;

public class SaveProgressState: RequestDecoder<SaveProgressState>
{
    public string localSaveHash;
    
    public string remoteSaveHash;

    public SaveProgressState()
    {
    }

    public static SaveProgressState Deserialize(string s)
    {
        JsonObject jsonObject = JsonObject.Parse(s);
        return DeserializeJson(jsonObject);   
    }

    static public SaveProgressState DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;

        var result = new SaveProgressState();
        result.localSaveHash = source.GetString("localSaveHash");
        result.remoteSaveHash = source.GetString("remoteSaveHash");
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
        json.Add("_t", "SaveProgressState");
        // A null hash is omitted, so a state with neither hash serializes to just the type tag.
        if (this.localSaveHash != null)
            json.Add("localSaveHash", this.localSaveHash);
        if (this.remoteSaveHash != null)
            json.Add("remoteSaveHash", this.remoteSaveHash);


        return json;
    }

    public override string ToString()
    {
        // Both hashes go on one line for logs; a null one prints as empty text.
        return string.Format("LocalSaveHash: {0}, RemoteSaveHash: {1}", localSaveHash, remoteSaveHash);
    }
}
