/*
 * Checks startup: the game opens in the Loader scene, leaves it for Menu, and by then has loaded
 * the first campaign's levels.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoaderLoadsTheLevelsAndThenTheMenu()
	{
		Host.Start();
		Assert.Equal("Loader", SceneManager.GetActiveScene().name);

		Host.RunUntil(() => SceneManager.GetActiveScene().name != "Loader", 600);

		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		// The expected level count is the number of FirstCampaign_*.json files in
		// Resources/Levels.
		Assert.Equal(System.IO.Directory.GetFiles(System.IO.Path.Combine(UnityEngine.Application.dataPath, "Resources", "Levels"), "FirstCampaign_*.json").Length,
			The.campaigns.GetLevelCount(Campaign.FirstCampaign));
	}
}
