using System;
using System.Collections.Generic;
using UnityEngine;

// The help of the level: the screens of its tutorial kinds, paged by the scroll list; the last page closes it.
public class TutorialPopup : IngamePopup
{
	public List<TutorialPrefabConfig> screens = new List<TutorialPrefabConfig>();
	public ScrollToggleList scrollToggleList;

	public static void ShowPopup(Action onClose)
	{
		CreatePopup<TutorialPopup>(onClose);
	}

	// There is help to show: the popup is set up and the level has tutorial steps.
	public static bool PopupExists()
	{
		return GetPrefab<TutorialPopup>() != null && The.level != null && The.level.tutorial.Count > 0;
	}

	protected override void ManualStart()
	{
		List<GameObject> pages = new List<GameObject>();
		foreach (TutorialStep step in The.level.tutorial)
		{
			foreach (TutorialPrefabConfig screen in screens)
			{
				if (screen.kind == step.tutorialKind && !pages.Contains(screen.prefab))
				{
					pages.Add(screen.prefab);
				}
			}
		}
		foreach (TutorialPrefabConfig screen in screens)
		{
			NGUITools.SetActiveSelf(screen.prefab, false);
		}
		if (scrollToggleList != null && pages.Count > 0)
		{
			scrollToggleList.onFinished = Close;
			scrollToggleList.Add(pages);
		}
	}
}
