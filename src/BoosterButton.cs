using System.Collections.Generic;
using UnityEngine;

// A booster of the game GUI: shows how many the player has; a click casts one, or with none left offers to buy them.
public class BoosterButton : MonoBehaviour
{
	public SpellKind spellKind;
	public UIButton button;
	public UISprite icon;
	public UILabel count;
	public GameObject activeState;
	public TutorialButton tutorialButton;

	[Header("Booster animations")]
	public GameObject animatedHideShowObject;
	public GameObject animatedBoosterPlacer;
	internal List<bool> animating;

	internal bool buttonEnabled = true;
	internal bool highlighted;
	internal bool isActive;

	void Awake()
	{
		if (button == null)
		{
			button = GetComponent<UIButton>();
		}
		EventDelegate.Set(button.onClick, OnBoosterClick);
	}

	private void OnBoosterClick()
	{
		if (The.gameLogic.IsInputLocked() || IngamePopupGeneral.PopupsShown())
		{
			return;
		}
		if (GlobalLogic.GetBoosterCount(spellKind) > 0)
		{
			The.gameLogic.CastBooster(spellKind);
		}
		else
		{
			BuySpellPopup.ShowPopup(spellKind, true, null);
		}
	}

	// The boosters for a limit the level lacks are not offered.
	internal bool FitsLevel()
	{
		switch (spellKind)
		{
			case SpellKind.AddMoves:
				return The.level.IsMoveLimit;
			case SpellKind.AddTime:
			case SpellKind.TimeFreeze:
				return The.level.IsTimeLimit;
			default:
				return true;
		}
	}

	internal void Sync()
	{
		if (count != null)
		{
			count.text = GlobalLogic.GetBoosterCount(spellKind).ToString();
		}
		if (button != null)
		{
			button.isEnabled = buttonEnabled;
		}
		NGUITools.SetActive(activeState, isActive);
		if (tutorialButton != null)
		{
			if (highlighted)
			{
				tutorialButton.Activate();
			}
			else
			{
				NGUITools.SetActive(tutorialButton.hintFinger, false);
			}
		}
	}
}
