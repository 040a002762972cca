using System.Collections;
using UnityEngine;

/// <summary>
/// The world map scene: scrolls to the level the player is at, starts the levels and shows what a locked level asks for.
/// </summary>
public class WorldMapLogic : MonoBehaviour
{
	[Header("World map")]
	public LevelModifierStrategyAbstract levelModifierStrategy;
	public CampaignMapLevelListener levelListener;
	// holds the requirement buttons (friends, time, vip) of a locked level
	public GameObject levelRequirementsPanel;
	[Range(0, 10)]
	public float scrollSpeed = 2;

	private static WorldMapLogic instance;

	public LevelModifierStrategyAbstract LevelModifierStrategy
	{
		get { return levelModifierStrategy; }
	}

	public static WorldMapLogic GetInstance()
	{
		return instance;
	}

	protected virtual void Awake()
	{
		instance = this;
	}

	protected virtual void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	protected virtual void Start()
	{
		if (levelListener != null && The.progress != null)
		{
			levelListener.SetCurrentLevelIndex(ProgressLogic.GetMaxUnlockedLevelAndCampaign());
		}
		ScrollToNextLevel();
	}

	protected virtual void ScrollToNextLevel()
	{
		if (The.progress == null) return;
		ScrollToLevel(ProgressLogic.GetMaxUnlockedLevelAndCampaign(), true);
	}

	/// <summary>
	/// Centres the map on a level; animated, the map moves there from the level before it.
	/// </summary>
	protected void ScrollToLevel(CampaignLevelIndex levelIndex, bool animate)
	{
		LevelButtonNew previous = null;
		foreach (LevelButtonNew button in CampaignsMap.GetLevelButtonList())
		{
			if (button.campaign == levelIndex.campaign && button.levelIndex == levelIndex.levelIndex)
			{
				if (animate && previous != null)
				{
					StartCoroutine(ScrollTo(previous.transform.position, button.transform.position));
				}
				else
				{
					CampaignsMap.SetScrollAbsolute(button.transform.position);
				}
				return;
			}
			previous = button;
		}
	}

	private IEnumerator ScrollTo(Vector3 from, Vector3 to)
	{
		while (Vector3.Distance(from, to) > 0.05f)
		{
			from = Vector3.MoveTowards(from, to, Time.deltaTime * scrollSpeed);
			CampaignsMap.SetScrollAbsolute(from);
			yield return null;
		}
		CampaignsMap.SetScrollAbsolute(to);
	}

	/// <summary>
	/// Opens the requirements panel on a locked level: the board of the level and what it asks for.
	/// </summary>
	public void ShowLevelRequirements(LevelConfigAbstract level)
	{
		NGUITools.SetActive(levelRequirementsPanel, true);
		foreach (MinimapAbstract minimap in levelRequirementsPanel.GetComponentsInChildren<MinimapAbstract>(true))
		{
			minimap.SetLevelConfig(level);
		}
		foreach (LevelRequirementsButton requirementsButton in levelRequirementsPanel.GetComponentsInChildren<LevelRequirementsButton>(true))
		{
			requirementsButton.Sync(level);
		}
	}

	public static void StartLevel(LevelConfigAbstract level)
	{
		The.levelAbstract = The.campaigns.CopyForPlay(level);
		The.gameKind = GameKind.Campaign;
		PreloadScreen.LoadScene(Scenes.Game);
	}
}
