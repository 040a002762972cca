/*
 * Holds one level's completion count and best score and turns it to and from a JSON object; the
 * campaign is stored as the enum's name text.
 */
using System;
using UnityEngine;
using Boomlagoon.JSON;

// What the player has done on one level: the times it was completed and the best score.
[Serializable]
public class LevelProgress
{
	public Campaign campaign;
	public int index;
	public int TimesCompleted;
	public int score;

	public LevelProgress() {}

	#region Serialization
	static public LevelProgress DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		LevelProgress target = new LevelProgress();

		// The campaign stays None when the stored text is empty or names no Campaign; a parse
		// failure is logged, not thrown, so the number fields below still load.
		target.campaign = Campaign.None;
		try
		{
			string val = source.GetString("campaign");
			if (val != string.Empty)
				target.campaign = (Campaign)Enum.Parse(typeof(Campaign), val);
		}
		catch (Exception ex)
		{	Debug.LogError("Enum parse error " + ex);
		}

		target.index = (int)source.GetLong("index");
		target.TimesCompleted = (int)source.GetLong("TimesCompleted");
		target.score = (int)source.GetLong("score");

		return target;
	}

	public JsonObject SerializeJson()
	{
		JsonObject destination = new JsonObject();

		// Each field is written only when it differs from its default, so a fresh record
		// serializes to an empty object.
		if (campaign != Campaign.None)
			destination.Add("campaign", campaign.ToString());
		if (index != 0)
			destination.Add("index", index);
		if (TimesCompleted != 0)
			destination.Add("TimesCompleted", TimesCompleted);
		if (score != 0)
			destination.Add("score", score);

		return destination;
	}
	#endregion
}
