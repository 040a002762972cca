/*
 * Runs a level's scripted tutorial as an index into the level's tutorial steps, with null meaning
 * inactive. CreateTutorial fixes the random seed, may grant the level's free boosters and starts
 * at step 0. Each step marks cells as movable or visible, may limit the booster panel to one
 * spell, and shows a popup at an available cell. Candy moves advance non-booster steps, and
 * casting the matching spell advances booster steps. There is a one-second input block between
 * steps until the list runs out. A finger object loops between the first two hint candies to show
 * the move.
 */
using GameSpace;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Null when no tutorial runs; otherwise an index into The.level.tutorial.
	/// </summary>
	internal int? tutorialStep;

	public bool IsActive()
	{
		return tutorialStep != null;
	}

	private void ShowNextTutorialStep()
	{
		if (tutorialStep != null)
		{
			// Past the last step the tutorial switches off; with 3 steps, advancing from 2 gives 3
			// and disables it.
			tutorialStep++;
			if (tutorialStep >= The.level.tutorial.Count)
			{
				DisableTutorial();
			}
			else
			{
				StartCoroutine(SetupTutorialCoroutine());
			}
		}
	}

	public void ClearTutorialFade()
	{
		foreach (Cell cell in The.gameLogic.cells)
		{
			// True for both flags means movable and visible, matching the arguments
			// SetupTutorialStep passes.
			cell.SetTutorial(true, true);
		}
		StopAnimateTutorialFinger();
	}

	IEnumerator SetupTutorialCoroutine()
	{
		// Input stays blocked for one second, then the hint the finger follows is refreshed before
		// the step is set up.
		The.gameLogic.BlockInput();
		yield return new WaitForSeconds(1.0f);
		The.gameLogic.UnblockInput();

		The.gameLogic.UpdateHint();
		SetupTutorialStep();
	}

	public void DisableTutorial()
	{
		tutorialStep = null;
		// With the step null, setup closes the popup and makes every cell movable and visible.
		SetupTutorialStep();
	}

	private GameObject tutorialFinger;


	private void AnimateTutorialFinger()
	{
		StopAnimateTutorialFinger();

		if (GamePrefabs.instance.tutorialFinger == null)
		{
			Debug.LogError("Tutorial finger is null!");
			return;
		}

		// The finger takes its positions from the hint candies, so it is only created when a hint
		// exists.
		if (The.gameLogic.hint.Count > 0)
		{
			CreateFinger();
			// Started by name so the name-based StopCoroutine in StopAnimateTutorialFinger can
			// stop it.
			StartCoroutine("AnimateTutorialFingerCoroutine");
		}
		else
		{
			Debug.LogError("Hint count = 0. Unable to get position for tutorialFinger");
		}
	}

	private void CreateFinger()
	{
		DestroyTutorialFinger();
		tutorialFinger = The.gameLogic.AddChild(GamePrefabs.instance.tutorialFinger, Vector3.zero);
	}

	private void CreateBoosterFinger()
	{
		DestroyTutorialFinger();
		// Falls back to the plain finger prefab when no booster finger is set.
		tutorialFinger = The.gameLogic.AddChild(GamePrefabs.instance.tutorialBoosterFinger ?? GamePrefabs.instance.tutorialFinger, Vector3.zero);
	}

	private void DestroyTutorialFinger()
	{
		if (tutorialFinger != null)
			Destroy(tutorialFinger);
	}

	private void StopAnimateTutorialFinger()
	{
		StopCoroutine("AnimateTutorialFingerCoroutine");
		DestroyTutorialFinger();
	}

	public IEnumerator AnimateTutorialFingerCoroutine()
	{
		while (true)
		{
			// move finger
			Timer t = new Timer(0.75f);
			// Each cycle lerps the finger from the first hint candy's cell to the second over 0.75
			// seconds, then pauses 0.5 seconds; with fewer than two hint candies it only pauses.
			while (!t.IsEnded() && The.gameLogic.hint.Count >= 2)
			{
				tutorialFinger.transform.localPosition = Vector3.Lerp(The.gameLogic.hint[0].Cell.localPosition,
																	  The.gameLogic.hint[1].Cell.localPosition,
																	  t.GetCompletePercent());
				yield return null;
			}
			// wait for 0.5sec and restart
			t = new Timer(0.5f);
			while (!t.IsEnded())
				yield return null;
		}
	}

	public bool CreateTutorial(bool shouldGiveFreeBoosters)
	{
		// Random generation uses the level's tutorial seed before any step is set up.
		The.gameLogic.SetFixedRandom(The.level.tutorialRandomSeed);
		if (shouldGiveFreeBoosters)
		{
			foreach (BoosterCount boosterCount in The.level.freeBoosters)
			{
				GlobalLogic.AddTempBooster(boosterCount.spellKind, boosterCount.count);
			}
		}
		tutorialStep = 0;
		// Returns whether the first step's popup was shown.
		return SetupTutorialStep();
	}

	public bool ShowTutorialAtStart()
	{
		// True only when the first step is a booster tutorial with a spell, or the tutorial screen
		// prefab supports its kind; a missing screen prefab gives false.
		if (The.level.tutorial.Count > 0)
		{
			var step = The.level.tutorial[0];
			if (GamePrefabsAbstract.instanceAbstract == null || GamePrefabsAbstract.instanceAbstract.tutorialScreen == null)
			{
				Debug.LogError("TutorialScreen in gamePrefabs is missing");
				return false;
			}
			else if ((step.tutorialKind == TutorialKind.BoosterTutorial && step.spellTutorial != SpellKind.None) || GamePrefabsAbstract.instanceAbstract.tutorialScreen.HasTutorialKind(step.tutorialKind))
			{
				return true;
			}
			else
				Debug.LogError("tutorialScreen Has no TutorialKind: " + step.tutorialKind);
		}
		else
		{
			Debug.Log("The.level.tutorial.Count = " + The.level.tutorial.Count);
		}
		return false;
	}

	public bool IsCellVisible(Cell cell)
	{
		// Outside a tutorial every cell counts as visible; unavailable cells and a missing fade
		// prefab also count, besides the step's own rule.
		return tutorialStep == null || The.level.tutorial[tutorialStep.Value].IsCellVisible(cell.row, cell.column) ||
			!cell.cellConfig.isAvalable || GamePrefabs.instance.tutorialFade == null;
	}

	public bool CanMoveCell(Cell cell)
	{
		return tutorialStep == null || The.level.tutorial[tutorialStep.Value].CanMoveCell(cell.row, cell.column) ||
			GamePrefabs.instance.tutorialFade == null;
	}

	private bool SetupTutorialStep()
	{
		StopAnimateTutorialFinger();

		if (tutorialStep != null)
		{
			TutorialStep curTutorialStep = The.level.tutorial[tutorialStep.Value];
			CustomTutorialStep(curTutorialStep);
			if (curTutorialStep.tutorialKind == TutorialKind.BoosterTutorial && curTutorialStep.spellTutorial != SpellKind.None)
			{
				BoosterPanel.ClearHighlightForAllButtons();
				BoosterPanel.SetHighlight(curTutorialStep.spellTutorial);
				BoosterPanel.DisableAllExcept(curTutorialStep.spellTutorial);
				GameGui.instance.DisableGameUI();
			}

			foreach (Cell cell in The.gameLogic.cells)
			{
				cell.SetTutorial(CanMoveCell(cell), IsCellVisible(cell));
			}

			Cell cellTarget = null;
			// Keeps the last available cell in iteration order as the popup anchor; with none, no
			// popup is shown and false is returned.
			foreach (Cell cell in The.gameLogic.cells)
			{
				if (cell.IsAvailable())
				{
					cellTarget = cell;
				}
			}
			if (cellTarget != null)
			{
				The.gameLogic.CheckPossibleMoves(true);
				return TutorialScreen.ShowPopup(curTutorialStep.tutorialKind,
					The.gameLogic.GetGlobalPositionFromLocal(cellTarget.localPosition),
					null, (int)curTutorialStep.colorKind);
			}
		}
		else
		{
			TutorialScreen.CloseTutorialPopup();
			foreach (Cell cell in The.gameLogic.cells)
			{
				cell.SetTutorial(true, true);
			}
		}
		return false;
	}

	protected virtual void CustomTutorialStep(TutorialStep step)
	{
	}

	public bool NeedFinger()
	{
		// Reads the current step, so it must only be called while a tutorial is active.
		bool res = The.level.tutorial[tutorialStep.Value].tutorialKind != TutorialKind.BoosterTutorial;
		Debug.Log("Is not booster tutorial: " + res);
		return res;
	}

	public void CheckFinger(List<CandyObject> hint)
	{
		if (IsActive() && NeedFinger())
		{
			AnimateTutorialFinger();
		}
	}

	public void CheckNextOnBoosterCast(SpellKind spellKind)
	{
		// The panel and game UI are re-enabled on every cast, even when the step does not advance.
		BoosterPanel.EnableAllButtons();
		GameGui.instance.EnableGameUI();
		if (IsActive() && currentStep.tutorialKind == TutorialKind.BoosterTutorial && currentStep.spellTutorial == spellKind)
		{
			ShowNextTutorialStep();
		}
	}

	public TutorialStep currentStep
	{
		get
		{
			return The.level.tutorial[tutorialStep.Value];
		}
	}

	public void CheckNextOnCandyMove()
	{
		if (IsActive() && currentStep.tutorialKind != TutorialKind.BoosterTutorial)
		{
			ShowNextTutorialStep();
		}
	}

	public void ShowFingerForBooster(SpellKind spellKind)
	{
		foreach (Cell cell in The.gameLogic.cells)
		{
			// Puts the booster finger on the first movable cell found; with none, no finger is
			// created.
			if (CanMoveCell(cell))
			{
				CreateBoosterFinger();
				tutorialFinger.transform.localPosition = cell.localPosition;
				break;
			}
		}
	}

	public static bool IsBoosterTutorial(TutorialStep tutorialStep)
	{
		return tutorialStep.tutorialKind == TutorialKind.BoosterTutorial;
	}

	public static SpellKind GetTutorialSpell(TutorialStep tutorialStep)
	{
		return tutorialStep.spellTutorial;
	}
}
