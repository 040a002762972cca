/*
 * Marks a panel border and exposes its size kind, which PanelDecoration reads to choose between
 * anchorRect and anchorRectBig.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PanelBorder : MonoBehaviour
{
	public enum Type
	{
		Default,
		Big
	}

	private UIWidget uiWidget;
	public Type PanelType = Type.Default;
}
