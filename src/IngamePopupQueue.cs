/*
 * Runs queued popup-creating actions in order, whenever no popup is shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class IngamePopupQueue
{
	static List<Action> PopupQueue = new List<Action>();


	public static void AddPopupQueue(Action createPopupAction)
	{
		if (createPopupAction != null)
		{
			PopupQueue.Add(createPopupAction);
		}

		if (PopupQueue!=null && PopupQueue.Count == 1 && IngamePopupGeneral.PopupsShown() == false)
		{
			RunPopupQueue();
		}
	}


	public static void RunPopupQueue()
	{
		if (PopupQueue == null)
			return;
		
		while (PopupQueue.Count > 0 && IngamePopupGeneral.PopupsShown() == false)
		{
			PopupQueue[0].Invoke();
			// Removing after Invoke keeps Count above zero meanwhile, so an AddPopupQueue call
			// made from inside the action only enqueues.
			PopupQueue.RemoveAt(0);
		}
	}
	
}
