using UnityEngine;

/// <summary>
/// Words that depend on the language: units counted by a number, and a player's name for the player's region.
/// </summary>
public static class LanguageUtils
{
	/// <summary>
	/// The units of a count: the text of key + "One" for one where the table has it, else the text of key.
	/// </summary>
	public static string GetUnits(int count, string key)
	{
		if (count == 1 && Localization.Get(key + "One") != key + "One")
		{
			return Localization.Get(key + "One");
		}
		return Localization.Get(key);
	}

	/// <summary>
	/// A name made from the language's name template (PlayerNameTemplate, with a number); empty where the table has none.
	/// </summary>
	public static string GenerateMyName()
	{
		string template = Localization.Get("PlayerNameTemplate");
		if (template == "PlayerNameTemplate")
		{
			return string.Empty;
		}
		return string.Format(template, Random.Range(0, 999));
	}
}
