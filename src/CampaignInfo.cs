using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// A friend's progress in a campaign: the last level reached and the score of each level.
/// </summary>
public class CampaignInfo
{
	public int lastLevel;
	public Dictionary<int, int> levelScores = new Dictionary<int, int>();

	public static CampaignInfo DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		CampaignInfo result = new CampaignInfo();
		result.lastLevel = (int)source.GetLong("lastLevel");
		JsonObject scores = source.GetObject("levelScores");
		if (scores != null)
		{
			foreach (KeyValuePair<string, JSONValue> score in scores)
			{
				result.levelScores[int.Parse(score.Key)] = (int)score.Value.Long;
			}
		}
		return result;
	}
}
