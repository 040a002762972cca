/*
 * Drives the game from its start to the world map and checks that the level buttons follow saved
 * progress. It checks sprites and star counts, a locked level that answers with a popup, and a
 * gated level that shows its requirements until premium wealth is given. It also evaluates Or and
 * And requirements directly and checks that a story popup follows a newly passed level. Each map
 * test clears PlayerPrefs and progress before the host starts, so what the map shows depends only
 * on the scores the test sets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MapTests
{
	// From the start to the world map, with the first campaign's levels completed at these scores through ProgressLogic.
	static void OpenMap(params int[] scores)
	{
		PlayerLoop.Reset();
		PlayerPrefs.DeleteAll();
		The.progress = null;
		Host.Start();
		// Levels count from one and the scores from zero, so OpenMap(1000, 800, 5000) completes
		// levels 1, 2 and 3 at those scores.
		for (int index = 1; index <= scores.Length; index++)
		{
			ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, index, scores[index - 1]);
		}
		// Progress is written before the Menu is reached, so the map built after Play already sees
		// it.
		Host.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 600);
		Host.Run("click Play");
		Assert.Equal("WorldMap", SceneManager.GetActiveScene().name);
	}

	static string Sprite(string button)
	{
		return GameObject.Find(button).GetComponent<UISprite>().spriteName;
	}

	static int Stars(string button)
	{
		// Only active star objects count, so a level with its stars hidden gives 0.
		return GameObject.Find(button).GetComponent<LevelButtonNew>().stars.Count(star => star.activeSelf);
	}

	[Fact]
	public void MapShowsTheLevelsAsProgressSaysAndStartsOnlyAnOpenOne()
	{
		OpenMap(20000);
		Assert.Equal("LevelMapDone", Sprite("Level1"));
		// A score of 20000 on level 1 lights all three stars, level 2 becomes the current one and
		// level 3 stays locked.
		Assert.Equal(3, Stars("Level1"));
		Assert.Equal("LevelMapCurrent", Sprite("Level2"));
		Assert.Equal("LevelMapLocked", Sprite("Level3"));
		Assert.Equal(0, Stars("Level3"));

		// A click on a locked level keeps the player on the map and opens a popup naming the level
		// to finish first.
		Host.Run("click Level3");
		Assert.Equal("WorldMap", SceneManager.GetActiveScene().name);
		Assert.Equal("Complete level 2 to open this level", Object.FindObjectOfType<SmallItemPopup>().textLabel.text);

		Host.Run("click closeButton");
		Host.Run("click Level2");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal(2, The.level.levelParameters.index);
	}

	[Fact]
	public void GateShowsWhatItAsksAndStartsOnlyOnceVipIsHad()
	{
		OpenMap(1000, 800, 5000);
		Assert.Equal("LevelMapRequirementsCurrentLocked", Sprite("Level4"));

		Host.Run("click Level4");
		Assert.Equal("WorldMap", SceneManager.GetActiveScene().name);
		Assert.True(GameObject.Find("LevelRequirementsPanel").activeInHierarchy);
		Assert.Equal("Friends: 0/3", GameObject.Find("friendsPanelName").GetComponent<UILabel>().text);
		// The timer text starts with 23:59:, so the time requirement is counting down from under a
		// day.
		Assert.StartsWith("23:59:", GameObject.Find("timeCountdown").GetComponent<UILabel>().text);
		Assert.True(GameObject.Find("VipButton").GetComponent<UIButton>().isEnabled);
		Assert.False(GameObject.Find("UnlockVip").GetComponent<UIButton>().isEnabled);
		Assert.Equal(7 * 7, GameObject.Find("mapPanel").transform.childCount);

		// The premium enchant meets the Vip requirement, so the same click now starts level 4.
		Wealth.GiveEnchant(WealthType.PREMIUM);
		Host.Run("click Level4");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal(4, The.level.levelParameters.index);
	}

	[Fact]
	public void OrAsksForOneRequirementAndForAll()
	{
		PlayerLoop.Reset();
		PlayerPrefs.DeleteAll();
		LevelConfig level = new GameObject("Level").AddComponent<LevelConfig>();
		level.levelParameters.campaign = Campaign.FirstCampaign;
		level.levelParameters.index = 4;
		LevelRequirements vip = new LevelRequirements { type = LevelRequirementType.Vip };
		LevelRequirements noWait = new LevelRequirements { type = LevelRequirementType.Time, amount = 0 };
		LevelRequirements or = new LevelRequirements { type = LevelRequirementType.Or, requirements = { vip, noWait } };
		LevelRequirements and = new LevelRequirements { type = LevelRequirementType.And, requirements = { vip, noWait } };

		// Or already fits because the time requirement with amount 0 holds without VIP, while And
		// also needs VIP and fits only after premium is given.
		Assert.True(or.Fits(level));
		Assert.False(and.Fits(level));
		Wealth.GiveEnchant(WealthType.PREMIUM);
		Assert.True(and.Fits(level));
	}

	[Fact]
	public void StoryShowsOnEnteringTheMapAfterItsLevelIsPassed()
	{
		OpenMap(1000);
		Host.Run("wait 60");
		Assert.Null(Object.FindObjectOfType<ConfirmPopup>());

		ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 2, 800);
		// Reloading the map after level 2 is passed is what brings up the story popup and the
		// comic.
		SceneManager.LoadScene((int)Scenes.WorldMap);
		Host.Run("wait 60");
		Assert.Equal("Something new has happened!", Object.FindObjectOfType<ConfirmPopup>().textLabel.text);
		Assert.NotNull(Object.FindObjectOfType<Comix>());
	}
}
