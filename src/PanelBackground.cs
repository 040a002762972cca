/*
 * Runs in edit mode and holds only a private widget reference that nothing here assigns.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PanelBackground : MonoBehaviour
{
	private UIWidget uiWidget;
}
