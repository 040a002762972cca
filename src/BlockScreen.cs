/*
 * Shows a blocking overlay by fading Background alpha from 0 to 1 over 0.3 seconds on Awake;
 * StopAnimation fades it back to 0 and destroys the whole object once that tween finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockScreen : MonoBehaviour {

	public UIWidget Background;
	
	// Use this for initialization
	void Awake () {
		this.StartAnimation();
	}
	
	public void StartAnimation()
	{
		Debug.Log ("Start animation of block screen", gameObject);
		this.transform.parent = null; // Become root for remove it in scene change
		this.transform.localPosition = new Vector3(20000, 20000, 20000);
		
		float duration = 0.3f;
		TweenAlpha tween = TweenAlpha.Begin(this.Background.gameObject, duration, 1);
		// Setting from after Begin makes the fade always start at 0, even if the alpha was already
		// higher.
		tween.from = 0;
	}
	
	public void StopAnimation()
	{
		float duration = 0.3f;
		TweenAlpha tween = TweenAlpha.Begin(this.Background.gameObject, duration, 0);
		EventDelegate.Set(tween.onFinished, this.Remove);
	}
	
	private void Remove()
	{
		NGUITools.Destroy(this.gameObject);
	}
}
