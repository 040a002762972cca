/*
 * Keeps the latest awakened board reachable through Instance, finding its scaler if unset.
 */
using UnityEngine;

public class Board : MonoBehaviour
{
	public static Board Instance;

	public BoardScaler Scaler;

	void Awake()
	{
		Instance = this;
		if (Scaler == null)
		{
			Scaler = GetComponent<BoardScaler>();
		}
	}
}
