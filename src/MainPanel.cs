/*
 * Moves an offset transform half a side panel's size away from that panel's edge while the panel
 * is shown, and back to zero when it is hidden. It can also copy another main panel's widget depth
 * onto this one; both methods need offsetObject assigned.
 */
using UnityEngine;


[ExecuteInEditMode]
public class MainPanel : MonoBehaviour
{
	public Transform offsetObject;
	/// <summary>
	/// Example: a Left panel of size 200 puts the offset at (100,0,0), and a Right one at
	/// (-100,0,0); a position not listed in the switch leaves it unchanged.
	/// </summary>
	public void Sync(SidePanel sidePanel)
	{
		Transform t=offsetObject;
		if(t==null)
		{
			Debug.LogError("No offset found!");
			return;
		}
		if (sidePanel.shown) 
		{
			switch(sidePanel.pos)
			{
			case SidePanel.PanelPosition.Left:
				t.localPosition = new Vector3 (sidePanel.size/2f, 0, 0);
				break;
			case SidePanel.PanelPosition.Right:
				t.localPosition = new Vector3 (-sidePanel.size/2f, 0, 0);
				break;
			case SidePanel.PanelPosition.Bottom:
				t.localPosition = new Vector3 (0, sidePanel.size/2f, 0);
				break;
			case SidePanel.PanelPosition.Top:
				t.localPosition = new Vector3 (0, -sidePanel.size/2f, 0);
				break;
			}
		} 
		else 
		{
			t.localPosition = Vector3.zero;
		}
	}
	/// <summary>
	/// Any missing reference or UIWidget logs an error and returns without touching the depth.
	/// </summary>
	internal void SetDepth(MainPanel mainPanel)
	{
		if(mainPanel==null)
		{
			Debug.LogError("main panel is null",this.gameObject);
			return;
		}
		if (this.offsetObject == null) {
			Debug.LogError ("offsetObject is null", this.gameObject);
			return;
		}
		if (mainPanel.offsetObject == null) {
			Debug.LogError ("mainPanel.offsetObject is null", this.gameObject);
			return;
		}
		UIWidget mainPanelWidget=mainPanel.offsetObject.GetComponent<UIWidget>();
		UIWidget currentWidget = offsetObject.GetComponent<UIWidget>();
		if (currentWidget == null) {
			Debug.LogError ("currentWidget is null", this.gameObject);
			return;
		}
		if (mainPanelWidget == null) {
			Debug.LogError ("mainPanelWidget is null", this.gameObject);
			return;
		}
		currentWidget.depth = mainPanelWidget.depth;
	}
}
