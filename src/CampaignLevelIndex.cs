using System;

/// <summary>
/// A level by its campaign and its index in the campaign (from 1); the total index counts the levels of all campaigns before it.
/// </summary>
public class CampaignLevelIndex
{
	public Campaign campaign;
	public int levelIndex;

	public CampaignLevelIndex()
	{
	}

	public CampaignLevelIndex(Campaign campaign, int levelIndex)
	{
		this.campaign = campaign;
		this.levelIndex = levelIndex;
	}

	public int GetTotalIndex()
	{
		return GetLevelNumber(campaign, levelIndex, false, true);
	}

	/// <summary>
	/// The number of a level: its index in the campaign, or with total its index over the campaigns in their order.
	/// In the editor the levels are not loaded by the loader scene, so they are loaded here.
	/// </summary>
	public static int GetLevelNumber(Campaign campaign, int levelIndex, bool editor, bool total)
	{
		if (!total)
		{
			return levelIndex;
		}
		if (editor)
		{
			AllLevels.InitializeLevels();
		}
		int number = levelIndex;
		foreach (Campaign previous in GetCampaigns())
		{
			if (previous == campaign)
			{
				return number;
			}
			number += The.campaigns.GetLevelCount(previous);
		}
		return levelIndex;
	}

	/// <summary>
	/// The campaign and index of the level with this total index; null past the last level.
	/// </summary>
	public static CampaignLevelIndex GetCampaignLevelIndex(int totalIndex, bool editor)
	{
		if (editor)
		{
			AllLevels.InitializeLevels();
		}
		int index = totalIndex;
		foreach (Campaign campaign in GetCampaigns())
		{
			int count = The.campaigns.GetLevelCount(campaign);
			if (index <= count)
			{
				return index > 0 ? new CampaignLevelIndex(campaign, index) : null;
			}
			index -= count;
		}
		return null;
	}

	// The campaigns of the map in their order; the bonus campaign is not on the way.
	private static Campaign[] GetCampaigns()
	{
		return Array.FindAll((Campaign[])Enum.GetValues(typeof(Campaign)), c => c != Campaign.None && c != Campaign.BonusCampaign);
	}
}
