/*
 * Sends error messages to Unity's error log.
 */
using UnityEngine;

public static class Logger
{
	// An error.
	public static void e(string message)
	{
		Debug.LogError(message);
	}
}
