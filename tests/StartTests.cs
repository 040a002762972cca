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
		Assert.Equal(4, The.campaigns.GetLevelCount(Campaign.FirstCampaign));
	}
}
