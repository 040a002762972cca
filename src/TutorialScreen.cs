using System;
using UnityEngine;

// The screen of a tutorial step: the picture and text of its kind, the hole of its overlay over the step's cell.
// One at a time, made from GamePrefabsAbstract.instanceAbstract.tutorialScreen as a child of the scene's UIRoot;
// it is no popup, so the player makes the step's move while it shows.
public abstract class TutorialScreen : MonoBehaviour
{
	private static TutorialScreen current;

	public TutorialHole hole;

	private Action onClose;

	public abstract bool HasTutorialKind(TutorialKind tutorialKind);

	public abstract void SetTutorialKind(TutorialKind tutorialKind);

	protected abstract void CloseAll();

	public static bool ShowPopup(TutorialKind tutorialKind, Vector3 position, Action onClose, int color)
	{
		if (current == null)
		{
			TutorialScreen prefab = GamePrefabsAbstract.instanceAbstract != null ? GamePrefabsAbstract.instanceAbstract.tutorialScreen : null;
			if (prefab == null || !prefab.HasTutorialKind(tutorialKind))
			{
				return false;
			}
			UIRoot root = FindObjectOfType<UIRoot>();
			GameObject go = root != null ? NGUITools.AddChild(root.gameObject, prefab.gameObject) : Instantiate(prefab.gameObject);
			current = go.GetComponent<TutorialScreen>();
		}
		else if (!current.HasTutorialKind(tutorialKind))
		{
			CloseTutorialPopup();
			return false;
		}

		current.onClose = onClose;
		current.SetTutorialKind(tutorialKind);
		if (current.hole != null)
		{
			current.hole.transform.position = position;
		}
		return true;
	}

	public static void CloseTutorialPopup()
	{
		if (current == null)
		{
			return;
		}
		TutorialScreen screen = current;
		current = null;
		screen.CloseAll();
		Destroy(screen.gameObject);
		if (screen.onClose != null)
		{
			screen.onClose();
		}
	}
}
