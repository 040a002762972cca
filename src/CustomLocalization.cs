using System;
using UnityEngine;

public static class CustomLocalization
{
	// Makes sure the language kept in PlayerPrefs (which Localization reads) is one the game has; else English.
	public static void Check()
	{
		string key = PrefsKind.Language.ToString();
		string saved = PlayerPrefs.GetString(key, string.Empty);
		Language language;
		if (!Enum.TryParse(saved, out language) || language.ToString() != saved || language == Language.None || language == Language.All)
		{
			PlayerPrefs.SetString(key, Language.English.ToString());
			PlayerPrefs.Save();
		}
	}
}
