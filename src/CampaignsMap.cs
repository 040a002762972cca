using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map of the campaigns: its level buttons in the order of the levels, and the camera that scrolls and zooms over them.
/// </summary>
public class CampaignsMap : MonoBehaviour
{
	// 1 shows the map as it is, more zooms in
	public static float defaultScrollZoom = 1;

	private static CampaignsMap instance;

	public Camera mapCamera;
	public MapScrollType scrollType = MapScrollType.Both;

	private float cameraSize;

	private void Awake()
	{
		instance = this;
		cameraSize = mapCamera.orthographicSize;
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	private void LateUpdate()
	{
		mapCamera.orthographicSize = cameraSize / defaultScrollZoom;
	}

	public static List<LevelButtonNew> GetLevelButtonList()
	{
		List<LevelButtonNew> buttons = new List<LevelButtonNew>(FindObjectsOfType<LevelButtonNew>());
		buttons.Sort((a, b) => CampaignLevelIndex.GetLevelNumber(a.campaign, a.levelIndex, false, true)
			.CompareTo(CampaignLevelIndex.GetLevelNumber(b.campaign, b.levelIndex, false, true)));
		return buttons;
	}

	public static void SetScrollAbsolute(Vector3 position)
	{
		SetScrollAbsolute(position.x, position.y);
	}

	/// <summary>
	/// Centres the map's camera on a point of the map, along the directions the map scrolls in.
	/// </summary>
	public static void SetScrollAbsolute(float x, float y)
	{
		if (instance == null)
		{
			return;
		}
		Transform cameraTransform = instance.mapCamera.transform;
		Vector3 position = cameraTransform.position;
		if (instance.scrollType != MapScrollType.None && instance.scrollType != MapScrollType.Vertical)
		{
			position.x = x;
		}
		if (instance.scrollType != MapScrollType.None && instance.scrollType != MapScrollType.Horizontal)
		{
			position.y = y;
		}
		cameraTransform.position = position;
	}
}
