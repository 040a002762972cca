using System;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// A friend's progress over the campaigns, by campaign name.
/// </summary>
public class LevelsStatus
{
	public Dictionary<Campaign, CampaignInfo> levels = new Dictionary<Campaign, CampaignInfo>();

	public static LevelsStatus DeserializeJson(JsonObject source)
	{
		// No source gives null, not an empty status.
		if (source == null)
		{
			return null;
		}
		LevelsStatus result = new LevelsStatus();
		foreach (KeyValuePair<string, JSONValue> campaign in source)
		{
			// a campaign this client doesn't know (added later) is left out
			Campaign known;
			if (Enum.TryParse(campaign.Key, out known))
			{
				// A key given twice keeps the later value.
				result.levels[known] = CampaignInfo.DeserializeJson(campaign.Value.Obj);
			}
		}
		return result;
	}

	public void AddScore(Campaign campaign, int level, int score)
	{
		CampaignInfo campaignInfo;
		if (!levels.TryGetValue(campaign, out campaignInfo))
		{
			campaignInfo = new CampaignInfo();
			levels.Add(campaign, campaignInfo);
		}
		// The score replaces any earlier one for that level; lastLevel only grows: scores for 3
		// then 1 leave it at 3.
		campaignInfo.levelScores[level] = score;
		campaignInfo.lastLevel = Math.Max(campaignInfo.lastLevel, level);
	}
}
