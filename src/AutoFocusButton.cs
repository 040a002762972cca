using UnityEngine;

/// <summary>
/// The button a popup puts the focus on: the Return key presses it.
/// </summary>
public class AutoFocusButton : MonoBehaviour
{
	private static AutoFocusButton focused;

	public static void Set(GameObject button)
	{
		focused = button.GetComponent<AutoFocusButton>();
		if (focused == null)
		{
			focused = button.AddComponent<AutoFocusButton>();
		}
	}

	private void Update()
	{
		if (focused == this && Input.GetKeyDown(KeyCode.Return))
		{
			UICamera.Click(gameObject);
		}
	}

	private void OnDestroy()
	{
		if (focused == this)
		{
			focused = null;
		}
	}
}
