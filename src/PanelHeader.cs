/*
 * Caches the UISprite on first access so SetDepth can set its draw depth without repeated lookups.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PanelHeader : MonoBehaviour
{
	private UISprite uiSprite;

	internal UISprite GetUISprite()
	{
		if (uiSprite == null)
		{
			uiSprite = GetComponent<UISprite>();
		}

		return uiSprite;
	}
	
	public void SetDepth(int depth)
	{
		GetUISprite().depth = depth;
	}
}
