/*
 * A button that hides its own GameObject through Sync in Awake and, when clicked, opens url with
 * Utils.OpenURL.
 */
using UnityEngine;

public class GooglePlayIcon : SimpleButton
{
	public string url;

	void Awake()
	{
		Sync();
		
	}

	void OnClick()
	{
		Utils.OpenURL(url);
	}

	protected override void Sync()
	{
		NGUITools.SetActiveSelf(gameObject, false);
	}
}
