/*
 * Holds SkinSprite, serializable data pairing a sprite and atlas with a skin name, and a component
 * that destroys itself in Awake, with Update retrying whenever the flag is unset.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SkinSprite
{
	public Sprite sprite;

	public UIAtlas atlas;

	public string skin;
}

[ExecuteInEditMode]
public class SpriteChooserDependingOnSkin : MonoBehaviour {
	
	private bool destroyed = false;
	
	// Update is called once per frame
	void Update()
	{		
		if (destroyed == false) {
			Debug.Log ("Destroy this script forever!", gameObject);
			NGUITools.Destroy(this);
		}
	}
	
	void Awake() {
		Debug.Log ("Destroy this script forever!", gameObject);
		NGUITools.Destroy(this);
		destroyed = true;
	}
}
