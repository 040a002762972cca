/*
 * Holds a Corners configuration and an invert flag as inspector data, with no behaviour of its
 * own.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CornersPrefab : MonoBehaviour
{
	public Corners corners;
	public bool invert;
}
