/*
 * Holds one panel's buttons statically, so game logic can change them without a reference. Each
 * static change goes through ForEachButton, which sets a field on every button and then calls
 * Sync, so the visuals follow at once. With no panel awake the changes do nothing, and
 * GetBoosterButton returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The boosters of the game GUI (one panel a scene): the buttons of the level's boosters, enabled, highlighted
// for a booster tutorial and marked active while a booster waits for its cell.
public class BoosterPanel : MonoBehaviour
{
	private static BoosterPanel instance;

	public List<BoosterButton> buttons = new List<BoosterButton>();

	void Awake()
	{
		// The latest panel to wake wins; OnDestroy clears it only if it is still this one.
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void PrepareButtonsAndSync()
	{
		foreach (BoosterButton button in GetButtons())
		{
			// Hides the buttons for boosters the level can't use before they are synced.
			NGUITools.SetActive(button.gameObject, button.FitsLevel());
		}
		UpdateBoosterButtons();
	}

	// The panel's buttons (those under it unless set).
	private static List<BoosterButton> GetButtons()
	{
		if (instance == null)
		{
			return new List<BoosterButton>();
		}
		if (instance.buttons.Count == 0)
		{
			// Filled once from the children, inactive ones too; a list still empty is searched
			// again on the next call.
			instance.buttons.AddRange(instance.GetComponentsInChildren<BoosterButton>(true));
		}
		return instance.buttons;
	}

	private static void ForEachButton(Action<BoosterButton> action)
	{
		foreach (BoosterButton button in GetButtons())
		{
			action(button);
			button.Sync();
		}
	}

	public static void UpdateBoosterButtons()
	{
		// An empty action, so only Sync runs and counts and states are redrawn.
		ForEachButton(button => { });
	}

	public static BoosterButton GetBoosterButton(SpellKind spellKind)
	{
		return GetButtons().Find(button => button.spellKind == spellKind);
	}

	public static void EnableAllButtons()
	{
		ForEachButton(button => button.buttonEnabled = true);
	}

	public static void DisableAllButtons()
	{
		ForEachButton(button => button.buttonEnabled = false);
	}

	public static void DisableAllExcept(SpellKind spellKind)
	{
		ForEachButton(button => button.buttonEnabled = button.spellKind == spellKind);
	}

	public static void ClearHighlightForAllButtons()
	{
		ForEachButton(button => button.highlighted = false);
	}

	public static void SetHighlight(SpellKind spellKind)
	{
		// Exactly the matching button is highlighted; every other one loses its highlight.
		ForEachButton(button => button.highlighted = button.spellKind == spellKind);
	}

	public static void SetBoosterActiveState(SpellKind spellKind, bool isActive)
	{
		ForEachButton(button =>
		{
			if (button.spellKind == spellKind)
			{
				button.isActive = isActive;
			}
		});
	}
}
