/*
 * Moves an object in a straight line from where it starts to a movement target over moveDuration
 * seconds. On arrival it plays the collect sound if a sound manager exists, adds one to the
 * target's collected count and destroys itself.
 */
using UnityEngine;

public class CandyMovementObject : MonoBehaviour 
{
	Vector3 startPosition;
	Vector3 endPosition;
	float timeEnd;
	public float moveDuration = 0.6f;
	CandyMovementTarget candyMovementTarget;
	
	ItemKind itemKind;
	ColorKind colorKind;
	
	
	public void InitMovement(CandyObject candy, CandyMovementTarget candyMovementTarget, ItemKind itemKind, ColorKind colorKind)
	{
		this.candyMovementTarget = candyMovementTarget;
		startPosition = transform.position;
		endPosition = candyMovementTarget.transform.position;
		// InitMovement must run before the first Update; until then timeEnd is 0 and Update would
		// take the arrival branch at once.
		timeEnd = Time.time + moveDuration;
		
		this.itemKind = itemKind;
		this.colorKind = colorKind;
	}
	
	
	public void Update()
	{
		if(timeEnd > Time.time)
		{
			// Fraction of time left, e.g. 0.3 s of 0.6 s gives 0.5, placing the object halfway.
			float leftPart = (timeEnd - Time.time) / moveDuration;
			Vector3 pos = Vector3.Lerp(startPosition, endPosition, 1 - leftPart);
			
			transform.position = pos;
		}else
		{
			if((bool)SoundCandyManager.instance)
			{	
				SoundCandyManager.instance.PlayOnCollect(itemKind,colorKind);				
			}
			candyMovementTarget.IncCollected(1);			
			Destroy(gameObject);
		}
	}
}
