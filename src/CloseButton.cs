/*
 * Offers an ApplyGuiSettings method whose body is empty, so calling it changes nothing.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour
{
	private UIWidget uiWidget;
	
	public void ApplyGuiSettings(GuiSettings guiSettings)
	{
	}
}
