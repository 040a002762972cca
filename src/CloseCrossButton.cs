/*
 * Requires UIButton, UIButtonScale and BoxCollider on the same object, and its ApplyGuiSettings
 * does nothing.
 */
using UnityEngine;

[RequireComponent(typeof (UIButton))]
[RequireComponent(typeof (UIButtonScale))]
[RequireComponent(typeof (BoxCollider))]
public class CloseCrossButton : MonoBehaviour
{
	public void ApplyGuiSettings(GuiSettings guiSettings)
	{
	}
}
