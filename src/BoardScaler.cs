/*
 * Reports the board's fitting scale as its world x scale.
 */
using UnityEngine;

public class BoardScaler : MonoBehaviour
{
	public float GetFittingScale()
	{
		return transform.lossyScale.x;
	}
}
