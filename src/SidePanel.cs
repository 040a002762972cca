using UnityEngine;

/// <summary>
/// A panel at a side of the screen; while it is shown the main panel moves aside by half its size.
/// </summary>
public class SidePanel : MonoBehaviour
{
	public enum PanelPosition
	{
		Left,
		Right,
		Bottom,
		Top
	}

	public PanelPosition pos;
	public int size;
	public MainPanel mainPanel;

	internal bool shown;

	private void OnEnable()
	{
		shown = true;
		mainPanel.Sync(this);
	}

	private void OnDisable()
	{
		shown = false;
		mainPanel.Sync(this);
	}
}
