using UnityEngine;
using Xunit;

public class GoalsTests
{
	static string Label(string name)
	{
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
		{
			if (label.name == name && label.gameObject.activeInHierarchy)
			{
				return label.text;
			}
		}
		return null;
	}

	// Level 2 asks for 12 red candies in 20 moves; its Mega swapped with a red candy takes them all at once.
	[Fact]
	public void LevelWhoseTargetIsReachedIsWonItsStarsShownProgressKeptAndNextLevelUnlocked()
	{
		BoardTests.PlayLevel(2);
		ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 1, 1000);
		Assert.Equal("12", Label("count"));

		// The Mega swapped with a red candy clears all 12 in one move.
		Host.Run("drag 5 0 6 0");
		Assert.Equal("0", Label("count"));
		Host.RunUntil(() => Object.FindObjectOfType<WinLevelPopup>() != null, 1800);

		WinLevelPopup popup = Object.FindObjectOfType<WinLevelPopup>();
		Assert.NotNull(popup);
		Assert.All(popup.stars, star => Assert.True(star.activeSelf));
		// Progress is dropped from memory and read back from the save on the restart.
		The.progress = null;
		Host.Start();
		LevelConfigAbstract level = The.campaigns.GetLevel(Campaign.FirstCampaign, 2);
		Assert.True(ProgressLogic.IsLevelCompleted(level));
		Assert.Equal(3, ProgressLogic.GetStars(level));
		// Winning level 2 unlocks level 3.
		Assert.Equal(3, ProgressLogic.GetMaxUnlockedLevelAndCampaign().levelIndex);
	}

	// Level 3 has 90 seconds: when they are out the extra time is offered, and refused, the level is lost.
	[Fact]
	public void LevelWhoseTimeRunsOutIsLost()
	{
		BoardTests.PlayLevel(3);

		// With no extra time owned, the offer comes as the buy popup; closing it loses the level.
		Host.RunUntil(() => Object.FindObjectOfType<BuySpellPopup>() != null, 3000);
		Assert.Equal("0:00", Label("time"));
		Host.Run("wait 1");
		Host.Run("click closeButton");

		Assert.NotNull(Object.FindObjectOfType<LiveLostPopup>());
		Assert.Equal("Time is up", Label("reasonLabel"));
		Assert.False(ProgressLogic.IsLevelCompleted(The.level));
	}

	// Stars come at the target score and at its second and third star factors; a completed level keeps its best score,
	// and the first level not completed is the highest one unlocked (after the first campaign, the first level of the next one shipped).
	[Fact]
	public void StarsFollowTheScoreAndProgressKeepsTheBestAndUnlocksTheNextLevel()
	{
		BoardTests.PlayLevel(1);
		LevelConfigAbstract level = The.campaigns.GetLevel(Campaign.FirstCampaign, 1);
		Assert.Equal(0, ProgressLogic.GetStars(level, 999));
		// With a target of 1000, the stars start at 1000, 1250 and 1500: 999 gets none and 1499
		// still gets two.
		Assert.Equal(1, ProgressLogic.GetStars(level, 1000));
		Assert.Equal(2, ProgressLogic.GetStars(level, 1250));
		Assert.Equal(2, ProgressLogic.GetStars(level, 1499));
		Assert.Equal(3, ProgressLogic.GetStars(level, 1500));
		// With no score given, the stars come from the saved progress, and nothing is saved yet.
		Assert.Equal(0, ProgressLogic.GetStars(level));
		Assert.Equal(1, ProgressLogic.GetMaxUnlockedLevelAndCampaign().levelIndex);

		ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 1, 1600);
		// The lower 100 does not replace the best score of 1600.
		ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 1, 100);

		Assert.Equal(3, ProgressLogic.GetStars(level));
		Assert.Equal(2, ProgressLogic.GetMaxUnlockedLevelAndCampaign().levelIndex);
		for (int index = 2; index <= 3; index++)
		{
			ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, index, 0);
		}
		Assert.Equal(4, ProgressLogic.GetMaxUnlockedLevelAndCampaign().levelIndex);
		// A completed level shows at least one star even with a score of 0.
		Assert.Equal(1, ProgressLogic.GetStars(The.campaigns.GetLevel(Campaign.FirstCampaign, 3)));
	}
}
