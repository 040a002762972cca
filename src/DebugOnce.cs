/*
 * Wraps Unity's Debug logging so each distinct message text is written only the first time it is
 * seen: every public overload passes its level to LogOnce, which drops repeats through a static
 * set keyed by the message's string form, and the private Log then routes to the matching Debug
 * call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

class DebugOnce
{
	private static bool logsEnabled = true;
	/// <summary>
	/// Keyed by ToString, so different objects with equal text count as one message; the set only
	/// grows.
	/// </summary>
	static HashSet<string> onceMessages = new HashSet<string> ();

	public static void Log (object message)
	{
		LogOnce (message, LogType.Log, null);
	}

	public static void Log (object message, UnityEngine.Object context)
	{
		LogOnce (message, LogType.Log, context);
	}

	public static void LogWarning (object message)
	{
		LogOnce (message, LogType.Warning, null);
	}

	public static void LogWarning (object message,
	                                UnityEngine.Object context)
	{
		LogOnce (message, LogType.Warning, context);
	}

	public static void LogError (object message)
	{
		LogOnce (message, LogType.Error, null);
	}

	public static void LogError (object message, UnityEngine.Object context)
	{
		LogOnce (message, LogType.Error, context);
	}

	public static void LogException (Exception exception)
	{
		LogOnce (exception, LogType.Exception, null);
	}

	public static void LogException (object message, UnityEngine.Object context)
	{
		LogOnce (message, LogType.Exception, context);
	}

	public static void LogAssert (object message)
	{
		LogOnce (message, LogType.Assert, null);
	}

	public static void LogAssert (object message, UnityEngine.Object context)
	{
		LogOnce (message, LogType.Assert, context);
	}


	static void LogOnce (object message, LogType logType, UnityEngine.Object context)
	{

		if (!logsEnabled)
			return;

		// A null message throws here, since ToString is called before any check.
		if (onceMessages.Contains (message.ToString()))
			return;


		onceMessages.Add(message.ToString());

		Log (message, logType, context);	

	}

	static void Log (object message, LogType logType, UnityEngine.Object context)
	{
		switch (logType)
		{
		case LogType.Log:
			Debug.Log (message, context);
			break;
		
		case LogType.Warning:
			Debug.LogWarning (message, context);
			break;
		
		case LogType.Error:
			Debug.LogError (message, context);
			break;
		
		case LogType.Exception:
			try
			{
				// Non-exception messages are wrapped in a new Exception carrying their text;
				// anything the logging call throws is discarded.
				Debug.LogException (message as Exception ?? new Exception (message.ToString ()), context);
			} catch (Exception)
			{
			}
			break;
		
		case LogType.Assert:
			Debug.LogAssertion (message, context);
			break;
		}

	

	}
}
