/*
 * Describes a friend to sync (uid, name, photo, last name) as a request with JSON conversion, plus
 * a photo texture held only in memory.
 */
using UnityEngine;
using System;
using Boomlagoon.JSON;
using Random = System.Random;

public class SyncFriend: AbstractRequest
{
    public string uid;
    
    public string name;
    
    public string photo;
    
    public string lastName;

    /// <summary>
    /// Not part of the JSON: only the five-argument constructor sets it, so instances from
    /// DeserializeJson or the empty constructor expose a null PhotoTexture.
    /// </summary>
    private Texture2D photoTexture;

    public SyncFriend()
    {
    }

    public SyncFriend(string uid, string name, string photo, string lastName, Texture2D photoTex) {
        this.uid = uid;
        this.name = name;
        this.photo = photo;
        this.lastName = lastName;
        this.photoTexture = photoTex;
    }

    public static SyncFriend Deserialize(string s)
    {
        JsonObject jsonObject = JsonObject.Parse(s);
        return DeserializeJson(jsonObject);   
    }

    static public SyncFriend DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;

        // Fills the four string fields directly; no OnDeserialized step runs here.
        var result = new SyncFriend() {
            uid = source.GetString("uid"),
            name = source.GetString("name"),
            photo = source.GetString("photo"),
            lastName = source.GetString("lastName")
        };
        return result;
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        var json = new JsonObject();
        json.Add("_t", "SyncFriend");
        // Each null string is skipped, so missing fields round-trip as missing keys.
        if (this.uid != null)
            json.Add("uid", this.uid);
        if (this.name != null)
            json.Add("name", this.name);
        if (this.photo != null)
            json.Add("photo", this.photo);
        if (this.lastName != null)
            json.Add("lastName", this.lastName);


        return json;
    }

    /// <summary>
    /// Read-only: the texture is set by the constructor alone.
    /// </summary>
    public Texture2D PhotoTexture {
        get {
            return photoTexture;
        }
    }

    public override string ToString()
    {
        return string.Format("Uid: {0}, Name: {1}, Photo: {2}, LastName: {3}", uid, name, photo, lastName);
    }
}
