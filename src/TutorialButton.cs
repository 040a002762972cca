/*
 * Hides the hint finger on Awake until Activate turns it on.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour
{
	[Required]
	public GameObject hintFinger;

	private void Awake()
	{
		NGUITools.SetActive(hintFinger, false);
	}

	internal void Activate()
	{
		NGUITools.SetActive(hintFinger, true);
	}
}
