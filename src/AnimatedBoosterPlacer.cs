using System.Collections;
using UnityEngine;

// A booster flying from its button to its cell (as a child of the candies holder): out to one side, then moving
// leftwards (moveLeft) or rightwards into the cell; on arrival the button's animation of this index is over.
public class AnimatedBoosterPlacer : MonoBehaviour
{
	public float flyTime = 0.7f;
	public bool onTheMove;

	public IEnumerator GoToAdventure(int index, BoosterButton b, bool moveLeft, Vector3 targetPosition, int levelMaxWidth)
	{
		onTheMove = true;
		Vector3 start = transform.parent != null ? transform.parent.InverseTransformPoint(b.transform.position) : b.transform.position;
		Vector3 bend = (start + targetPosition) / 2f + new Vector3((moveLeft ? 0.5f : -0.5f) * levelMaxWidth, 0f, 0f);
		for (float time = 0f; time < flyTime; time += Time.deltaTime)
		{
			float t = time / flyTime;
			transform.localPosition = (1f - t) * (1f - t) * start + 2f * (1f - t) * t * bend + t * t * targetPosition;
			yield return null;
		}
		transform.localPosition = targetPosition;
		b.animating[index] = false;
		onTheMove = false;
		Destroy(gameObject);
	}
}
