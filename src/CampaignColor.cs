/*
 * Tints a UI widget, a particle system and, optionally, a button's state colors from palettes
 * picked by the current campaign. While playing, instances join a shared static list in Awake and
 * leave it in OnDestroy. A static campaign shared by all instances selects the palette entry, and
 * SyncAllColorsCampaigns replaces it and recolors every listed instance. In edit mode, instances
 * are not listed, use Campaign.FirstCampaign and recolor every Update, so inspector edits show at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CampaignColor : MonoBehaviour
{
	/// <summary>
	/// The list is only filled while playing. Null entries are skipped because destroyed Unity
	/// objects compare equal to null.
	/// </summary>
	public static List<CampaignColor> campaignColorsList = new List<CampaignColor>();
	private static Campaign campaign;
	public CampaignColorKind colorKind;
	public int colorIndex;
	public UIButton button;
	
	void Awake()
	{
		if (!Application.isPlaying) return;
		campaignColorsList.Add(this);
	}

	void OnDestroy()
	{
		if (!Application.isPlaying) return;
		if (campaignColorsList != null && campaignColorsList.Contains(this))
		{
			campaignColorsList.Remove(this);
		}
	}

	/// <summary>
	/// Recolors every listed instance with the current campaign, without changing it.
	/// </summary>
	private static void SyncAllColors()
	{
		foreach (CampaignColor content in campaignColorsList)
		{
			if (content != null)
			{
				content.UpdateColor();
			}
		}
	}
	
	public static void SyncAllColorsCampaigns(Campaign newCampaign)
	{
		campaign = newCampaign;
		foreach (CampaignColor content in campaignColorsList)
		{
			if (content != null)
			{
				content.UpdateColor();
			}
		}
	}

	void Start()
	{
		if (!Application.isPlaying)
		{
			campaign = Campaign.FirstCampaign;
			UpdateColor();
			return;
		}
		
		// The first playing instance to Start with a campaign other than the highest unlocked
		// Normal one switches it and recolors everyone. Later instances see a match and only
		// recolor themselves.
		if (campaign != ProgressLogic.GetMaxUnlockedCampaign(LevelType.Normal))
		{
			campaign = ProgressLogic.GetMaxUnlockedCampaign(LevelType.Normal);
			SyncAllColorsCampaigns(campaign);
		}
		else
		{
			UpdateColor();
		}
	}

	/// <summary>
	/// Both palettes are rebuilt on every call and hold keys 0 to 10.
	/// </summary>
	public static Color GetColor(CampaignColorKind colorKind, int colorIndex)
	{
		Dictionary<int, Color> campaignColors = new Dictionary<int, Color>
		{
			//Стандартные цвета по возрастанию прогресса в карте
			{ 0, NGUIText.ParseColor("88a3e1", 0) },
			{ 1, NGUIText.ParseColor("88c0e1", 0) },
			{ 2, NGUIText.ParseColor("88dee1", 0) },
			{ 3, NGUIText.ParseColor("88e1c5", 0) },
			{ 4, NGUIText.ParseColor("88e1a7", 0) },
			{ 5, NGUIText.ParseColor("88e18a", 0) },
			{ 6, NGUIText.ParseColor("a3e188", 0) },
			{ 7, NGUIText.ParseColor("c0e188", 0) },
			{ 8, NGUIText.ParseColor("dee188", 0) },
			{ 9, NGUIText.ParseColor("e1c588", 0) },
			{ 10, NGUIText.ParseColor("e1a788", 0) }
		};

		Dictionary<int, Color> reverseCampaignColors = new Dictionary<int, Color>
		{
			//Противоположные цвета по возрастанию прогресса в карте
			{ 0, NGUIText.ParseColor("ff88bd", 0) },
			{ 1, NGUIText.ParseColor("ff88e4", 0) },
			{ 2, NGUIText.ParseColor("f188ff", 0) },
			{ 3, NGUIText.ParseColor("c788ff", 0) },
			{ 4, NGUIText.ParseColor("9f88ff", 0) },
			{ 5, NGUIText.ParseColor("8897ff", 0) },
			{ 6, NGUIText.ParseColor("88bdff", 0) },
			{ 7, NGUIText.ParseColor("88e4ff", 0) },
			{ 8, NGUIText.ParseColor("88fff1", 0) },
			{ 9, NGUIText.ParseColor("88fff1", 0) },
			{ 10, NGUIText.ParseColor("88ffc7", 0) }
		};

		Color color = Color.red;
		// The campaign's numeric value minus one picks the entry, so a value of 3 gives index 2.
		// Any result outside 0 to 10 falls back to 0.
		int index = (int)campaign - 1;
		if (!campaignColors.ContainsKey(index))
		{
			index = 0;
		}

		switch (colorKind)
		{
			// Red is returned only if colorKind matches none of these cases.
			case CampaignColorKind.Default:
				color = campaignColors[index];
				break;
			case CampaignColorKind.Reversed:
				color = reverseCampaignColors[index];
				break;
			case CampaignColorKind.Shadow:
				// Shadow ignores the campaign: it is black with alpha 50 out of 255.
				color = new Color32(0, 0, 0, 50);
				break;
			case CampaignColorKind.Static:
				// Static uses the colorIndex argument directly. It must be within 0 to 10, or the
				// dictionary lookup throws.
				color = campaignColors[colorIndex];
				break;
		}
		return color;
	}

    
    
    void Update()
	{
		if (!Application.isPlaying)
		{
			UpdateColor();
		}
	}

	private void UpdateColor()
	{
		Color32 color = GetColor(colorKind, colorIndex);
		
		UIWidget uiWidget = GetComponent<UIWidget>();
		if (uiWidget != null)
		{
			uiWidget.color = color;
		}

		ParticleSystem particleSystem = GetComponent<ParticleSystem>();
		if (particleSystem != null)
		{
			particleSystem.startColor = color;
		}

		// The button colors are only rewritten when the button tweens this very object. Hover,
		// pressed and disabled are scaled from the base color by 1.2, 0.8 and 0.4.
		if (button != null && button.tweenTarget == this.gameObject)
		{
			button.defaultColor = color; 
			button.hover = ChangeColor(color, 1.2f);
			button.pressed = ChangeColor(color, 0.8f);
			button.disabledColor = ChangeColor(color, 0.4f);
		}
	}

	/// <summary>
	/// Scales red, green and blue by f, clamps them at 255 and keeps alpha unchanged. Example: r
	/// 200 × 1.2 = 240, while r 225 × 1.2 = 270 is clamped to 255.
	/// </summary>
	private static Color ChangeColor(Color32 color32, float f)
	{
		return new Color32((byte) Mathf.Min(255, color32.r * f), (byte) Mathf.Min(255, color32.g * f),
			(byte) Mathf.Min(255, color32.b * f), (byte) Mathf.Min(255, color32.a));
	}

	/// <summary>
	/// Toggles between Default and Reversed and leaves Shadow unchanged. For Static, it steps
	/// colorIndex and wraps from 10 back to 0. It then recolors.
	/// </summary>
	public void ReverseColor()
	{
		switch (colorKind)
		{
			case CampaignColorKind.Default:
				colorKind = CampaignColorKind.Reversed;
				break;
			case CampaignColorKind.Shadow:
				break;
			case CampaignColorKind.Static:
				colorIndex++;
				if (colorIndex > 10)
				{
					colorIndex = 0;
				}
				break;
			case CampaignColorKind.Reversed:
				colorKind = CampaignColorKind.Default;
				break;
		}

		UpdateColor();
	}
}
