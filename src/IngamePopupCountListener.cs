/*
 * Reacts to popup count changes from IngamePopupGeneral by updating a debug label. It also moves
 * one or two objects away while any popup exists, and back when none do. The same refresh runs on
 * the static event and on Awake, Start, OnEnable and CallResize.
 */
using UnityEngine;

public class IngamePopupCountListener : MonoBehaviour
{
	public UILabel label;
	public GameObject enableDisableGameObject;
	public GameObject enableDisableGameObjectWorld;
	
	
	internal void Awake()
	{
		IngamePopupGeneral.onPopupCountChange += OnPopupCountChange;
		OnPopupCountChange();
	}
	

	void OnDestroy()
	{ 
		// The event is static, so without unsubscribing it would keep calling into this destroyed
		// component.
		IngamePopupGeneral.onPopupCountChange -= OnPopupCountChange;
    }


	public void CallResize()
	{
		OnPopupCountChange();
	}
	
	
	void Start()
	{
		OnPopupCountChange();
	}


	void OnEnable()
	{
		OnPopupCountChange();
	}


	int prevPopupCount = 0;
	bool visible = true;
	

	protected virtual void OnPopupCountChange()
	{
		int allPopupCount = IngamePopupGeneral.GetAllPopupCount();
		int visiblePopupCount = IngamePopupGeneral.GetVisiblePopupCount();

		if (label != null)
			label.text = "Visible:" + visiblePopupCount + " - all:" + allPopupCount;


		if (allPopupCount != prevPopupCount)
		{
			prevPopupCount = allPopupCount;
			Change();
		}
		
		// The visible flag makes Hide and Show fire only on transitions: counts going 0, 2, 3
		// start one hide move, not two.
		if(allPopupCount > 0)
		{
			if (visible)
			{
				Hide();
				visible = false;	
			}
		}
		else
		{
			if (visible == false)
			{
				Show();
				visible = true;	
			}
		}
	}
	
	
	void Change()
	{
	}


	void Hide()
	{
		if (enableDisableGameObject != null)
		{
			GuiSettings.StartTilesMove(enableDisableGameObject, -1, false);
		}
		
		if (enableDisableGameObjectWorld != null)
		{
			GuiSettings.StartTilesMove(enableDisableGameObjectWorld, -1, true);
		}
	}


	void Show()
	{
		if (enableDisableGameObject != null)
		{
			GuiSettings.StartTilesMove(enableDisableGameObject, 0, false);
		}
		
		if (enableDisableGameObjectWorld != null)
		{
			GuiSettings.StartTilesMove(enableDisableGameObjectWorld, 0, true);
		}
	}
}
