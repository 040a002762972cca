using UnityEngine;

// Flies the object from "from" to "to" along an arc bent sideways by "side" (a part of the distance).
public class TweenRoundedFly : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public float side;
	public bool worldSpace;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set
		{
			if (worldSpace)
			{
				transform.position = value;
			}
			else
			{
				transform.localPosition = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Vector3 direction = to - from;
		Vector3 normal = new Vector3(-direction.y, direction.x, 0f);
		value = Vector3.LerpUnclamped(from, to, factor) + normal * (side * Mathf.Sin(factor * Mathf.PI));
	}

	public static TweenRoundedFly Begin(GameObject go, float duration, Vector3 to, bool worldSpace)
	{
		TweenRoundedFly comp = Begin<TweenRoundedFly>(go, duration);
		comp.worldSpace = worldSpace;
		comp.from = comp.value;
		comp.to = to;
		return comp;
	}
}
