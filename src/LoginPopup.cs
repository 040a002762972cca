using System;
using UnityEngine;

/// <summary>
/// Asks the player to log in with a social network (its partner login buttons); once logged in it closes and goes on.
/// </summary>
public class LoginPopup : IngamePopup
{
	public static void ShowPopup(Action onLogin, bool queue)
	{
		Action show = () => CreatePopup<LoginPopup>(() =>
		{
			if (Auth.HasLogedInWithPartner() && onLogin != null)
			{
				onLogin();
			}
		});
		if (queue)
		{
			IngamePopupQueue.AddPopupQueue(show);
		}
		else
		{
			show();
		}
	}

	private void Update()
	{
		if (Auth.HasLogedInWithPartner())
		{
			Close();
		}
	}
}
