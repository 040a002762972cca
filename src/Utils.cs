using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Utils
{
	static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static string EncodeNonAsciiCharacters(string value)
	{
		StringBuilder sb = new StringBuilder();
		foreach (char c in value)
		{
			if (c > 127)
			{
				sb.Append("\\u" + ((int)c).ToString("x4"));
			}
			else
			{
				sb.Append(c);
			}
		}
		return sb.ToString();
	}

	public static string DecodeEncodedNonAsciiCharacters(string value)
	{
		// Any four hex digits are turned back into a char, so escapes the encoder did not write
		// are decoded too.
		return Regex.Replace(value, @"\\u(?<Value>[a-fA-F0-9]{4})",
			m => ((char)int.Parse(m.Groups["Value"].Value, NumberStyles.HexNumber)).ToString());
	}

	public static bool GetKeyDown(KeyCode key, bool shift = false, bool control = false, bool alt = false)
	{
		// Each modifier must match exactly: with shift false, the check fails while either Shift
		// key is held.
		return Input.GetKeyDown(key)
			&& shift == (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
			&& control == (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
			&& alt == (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt));
	}

	public static void SetTimeScale(float timeScale)
	{
		Time.timeScale = timeScale;
	}

	public static string Format00(int value)
	{
		return value.ToString("00");
	}

	public static long UnixTimeMillis()
	{
		// Milliseconds since 1970 UTC, with the fraction cut off.
		return (long)(DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
	}

	public static long GetUnixTime()
	{
		return (long)(DateTime.UtcNow - UnixEpoch).TotalSeconds;
	}

	public static string GetCurrentStringTime()
	{
		return DateTime.Now.ToString("HH:mm:ss.fff");
	}

	public static void Swap<T>(ref T first, ref T second)
	{
		T temp = first;
		first = second;
		second = temp;
	}

	public static void Shuffle<T>(IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			// Integer Range excludes its upper bound, hence i + 1, so each slot from the end swaps
			// with itself or an earlier one.
			int j = UnityEngine.Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}

	public static T GetArrayElement<T>(T[] array, int index, bool clamp)
	{
		if (array == null || array.Length == 0)
		{
			return default(T);
		}
		if (clamp)
		{
			// With clamp, index -3 on four elements reads element 0 and index 9 reads element 3.
			index = Mathf.Clamp(index, 0, array.Length - 1);
		}
		else if (index < 0 || index >= array.Length)
		{
			return default(T);
		}
		return array[index];
	}

	public static bool HasParameter(Animator animator, string parameterName)
	{
		foreach (AnimatorControllerParameter parameter in animator.parameters)
		{
			if (parameter.name == parameterName)
			{
				return true;
			}
		}
		return false;
	}

	public static void OpenURL(string url)
	{
		Application.OpenURL(url);
	}
}
