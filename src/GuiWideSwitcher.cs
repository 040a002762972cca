/*
 * Keeps exactly one of two UI roots active according to ScreenSizeListener.IsWide(). The check
 * runs once on Awake, and then every frame while the scene is open in the editor but not playing.
 */
using UnityEngine;


[ExecuteInEditMode]
public class GuiWideSwitcher : MonoBehaviour
{
	public GameObject		WideUI;
	public GameObject		TallUI;
	
	
	private void Awake()
	{
		SwitchGameObjects();
	}


	private void Update() 
	{
		if (Application.isPlaying == false  
			&& Application.isEditor //Force non edit mode
			)
		{
			SwitchGameObjects();
		}
	}


	void SwitchGameObjects()
	{
		if (WideUI != null && TallUI != null)
		{
			bool wide = ScreenSizeListener.IsWide();
			
			if (wide)
			{
				// Only acts when the layout actually changes, so repeated calls neither re-toggle
				// the objects nor log again.
				if(WideUI.activeSelf == false)
				{
					NGUITools.SetActiveSelf(WideUI, true);
					NGUITools.SetActiveSelf(TallUI, false);
					Debug.Log("Switched to Horizontal GUI");
				}
			}
			else
			{
				if (TallUI.activeSelf == false)
				{
					NGUITools.SetActiveSelf(WideUI, false);
					NGUITools.SetActiveSelf(TallUI, true);
					Debug.Log("Switched to Vertical GUI");
				}
			}
		}
	}

  


}
