using GameSpace;
using System.Collections.Generic;
using UnityEngine;

// The build's setup, on an object of the first scene: who plays (a developer, the bot), cheats, game speed, and which statistics are collected.
public class GlobalSetup : MonoBehaviour
{
	public static bool developer;
	public static bool bot;
	public static bool cheats;

	public float timeScale = 1f;
	public bool statisticEnabled = true;
	public int levelOfStatistic = 1;
	public List<AnalyticsKind> enabledAnalytics = new List<AnalyticsKind>();

	public static string deviceID
	{
		get { return DeviceUniqueIdentifier.Get(); }
	}

	void Awake()
	{
		The.setup = this;
		UICamera.onClick = go => ButtonClick.CollectButtonClick(go.name, go.transform, go.GetComponent<UIButton>() != null && go.GetComponent<UIButton>().isEnabled);
	}

	public static float GetTimeScale()
	{
		return The.setup != null ? The.setup.timeScale : 1f;
	}

	public bool CheckAnalyticsKindEnabled(AnalyticsKind analyticsKind)
	{
		return statisticEnabled && enabledAnalytics.Contains(analyticsKind);
	}
}
