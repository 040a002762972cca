/*
 * Mirrors a transform on a timer, flipping its cached scale alternately on X and Y, so successive
 * flips cycle through all four sign combinations.
 */
using UnityEngine;

public class EffectHV : MonoBehaviour {
	
	[Range(0f,0.5f)]
	public float speed = 0;
	public Transform flipTransform;
	private float tempTime = 0;
	private Vector3 localScale;
	private int step = 0;
	
	void Awake ()
	{
		tempTime = speed;
		if (flipTransform) {
			localScale = flipTransform.localScale;
		}	
	}

	public void LateUpdate ()
	{
		tempTime -= Time.smoothDeltaTime;
		if (tempTime <= 0){
			Animate();
			// A speed of zero leaves the timer at zero, so a flip happens every frame.
			tempTime = speed;
		}
	}
	
	void Animate ()
	{
		if(step == 0){
			localScale.x *= -1;
			step = 1;													
		}else{
			localScale.y *= -1;
			step = 0;			
		}
		
		if (flipTransform) {
			flipTransform.localScale = localScale;
		}
	
	}
}
