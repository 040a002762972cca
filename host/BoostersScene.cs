// The boosters of the Game scene: a button on the booster panel for each booster the game casts and the help button beside it;
// the tutorial's prefabs (its screen with a page for each tutorial kind and the hole over the step's cell, the fingers) and the help popup.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder
{
	static readonly SpellKind[] boosters =
	{
		SpellKind.TimeFreeze, SpellKind.Shuffle, SpellKind.Joker, SpellKind.Mega,
		SpellKind.Killer, SpellKind.AddMoves, SpellKind.AddTime, SpellKind.BestHint
	};

	// A button per booster, named Booster<kind>; its count label is named after the booster. The help button, on the top panel, shows on a level with a tutorial.
	static void BoosterButtons(BoosterPanel panel)
	{
		GameObject placer = Prefab("AnimatedBoosterPlacer", typeof(SpriteRenderer), typeof(AnimatedBoosterPlacer));
		foreach (SpellKind spellKind in boosters)
		{
			UIButton button = Button(panel.gameObject, "Booster" + spellKind);
			BoosterButton booster = button.gameObject.AddComponent<BoosterButton>();
			booster.spellKind = spellKind;
			booster.button = button;
			booster.icon = Child<UISprite>(button.gameObject, "icon");
			booster.icon.spriteName = "Booster" + spellKind;
			booster.count = Child<UILabel>(button.gameObject, spellKind.ToString());
			booster.activeState = Child(button.gameObject, "activeState", typeof(UISprite));
			booster.tutorialButton = button.gameObject.AddComponent<TutorialButton>();
			booster.tutorialButton.hintFinger = Child(button.gameObject, "hintFinger", typeof(UISprite));
			booster.animatedHideShowObject = Child(button.gameObject, "animatedHideShowObject", typeof(UISprite));
			booster.animatedBoosterPlacer = placer;
		}
		GameObject help = Button(panel.transform.parent.GetComponent<GameGui>().topPanel.gameObject, "helpButton").gameObject;
		help.AddComponent<UIButtonScale>();
		help.AddComponent<HelpButton>();
	}

	// The screen of a tutorial step: a page for each tutorial kind (a label naming it) and the hole over the step's cell; the fingers.
	static void TutorialPrefabs(GamePrefabs prefabs)
	{
		TutorialScreenUniversal screen = Prefab("TutorialScreen", typeof(TutorialScreenUniversal)).GetComponent<TutorialScreenUniversal>();
		screen.prefabs = TutorialPages(screen.gameObject, "tutorial");
		screen.hole = Child<TutorialHole>(screen.gameObject, "hole");
		screen.hole.tutorialMesh = screen.hole.gameObject.AddComponent<MeshFilter>();
		screen.hole.tutorialMesh.sharedMesh = new Mesh { vertices = new Vector3[16] };
		prefabs.tutorialScreen = screen;
		prefabs.tutorialFinger = Prefab("TutorialFinger", typeof(SpriteRenderer));
		prefabs.tutorialBoosterFinger = Prefab("TutorialBoosterFinger", typeof(SpriteRenderer));
	}

	// The help popup, paging through the level's tutorial kinds; and the build's flag that shows the tutorials of the levels.
	static void TutorialPopups(GuiSettings settings)
	{
		TutorialPopup popup = Prefab("TutorialPopup", typeof(TutorialPopup)).GetComponent<TutorialPopup>();
		popup.screens = TutorialPages(popup.gameObject, "help");
		popup.scrollToggleList = Wire(Child<ScrollToggleList>(popup.gameObject, "scrollToggleList"));
		settings.popups.Add(Wire(popup));
		if (!The.config.HasFlag(Flag.ShowTutorial))
		{
			The.config.flags.Add(Flag.ShowTutorial);
		}
	}

	static List<TutorialPrefabConfig> TutorialPages(GameObject parent, string labelName)
	{
		List<TutorialPrefabConfig> pages = new List<TutorialPrefabConfig>();
		foreach (TutorialKind kind in Enum.GetValues(typeof(TutorialKind)))
		{
			if (kind != TutorialKind.None)
			{
				GameObject page = Child(parent, kind.ToString());
				Child<UILabel>(page, labelName).text = kind.ToString();
				page.SetActive(false);
				pages.Add(new TutorialPrefabConfig { kind = kind, prefab = page });
			}
		}
		return pages;
	}
}
