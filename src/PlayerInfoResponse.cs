/*
 * Carries a player's rating, league, division, nick and photo, parsed from JSON by DeserializeJson
 * (which then calls OnDeserialized) and written back by SerializeJson under a "_t" tag of
 * PlayerInfoResponse.
 */
using UnityEngine;
using System;
using Boomlagoon.JSON;
using Random = System.Random;

public class PlayerInfoResponse: RequestDecoder<PlayerInfoResponse>
{
    public long rating;

    public long leagueId;
    
    public int division;

    public string nick;
    
    public string photo;


    public PlayerInfoResponse()
    {
    }

    public static PlayerInfoResponse Deserialize(string s)
    {
        JsonObject jsonObject = JsonObject.Parse(s);
        return DeserializeJson(jsonObject);   
    }

    static public PlayerInfoResponse DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;

        var result = new PlayerInfoResponse();
        result.rating = source.GetLong("rating");
        result.leagueId = source.GetLong("leagueId");
        // Division is read as long and narrowed to int.
        result.division = (int)source.GetLong("division");
        result.nick = source.GetString("nick");
        result.photo = source.GetString("photo");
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
        json.Add("_t", "PlayerInfoResponse");
        // Zero numbers and null strings are left out of the output, so a rating of 0 serializes
        // with no rating key at all, and likewise for leagueId and division.
        if (this.rating != 0)
            json.Add("rating", this.rating);
        if (this.leagueId != 0)
            json.Add("leagueId", this.leagueId);
        if (this.division != 0)
            json.Add("division", this.division);
        if (this.nick != null)
            json.Add("nick", this.nick);
        if (this.photo != null)
            json.Add("photo", this.photo);


        return json;
    }

    public override string ToString()
    {
        // Formats every field as a labelled line for logging.
        return "Player info response:\nNick: " + nick + "\nRating: " + rating + "\nPhoto: " + photo + "\nLeague: " + leagueId + "\nDivision: " + division + " ";
    }
}
