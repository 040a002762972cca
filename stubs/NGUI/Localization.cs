// Stands in for NGUI's Localization (texts by key from the game's text table Resources/Localization.csv beside the program: a KEY,English,... header naming a column per language, then a key and its texts per line; the language chosen is kept in PlayerPrefs "Language").
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string[]> texts;
    static string[] languages = new string[0];

    // The language chosen (kept in PlayerPrefs), else the table's first one; choosing one has every GUI localize itself again (OnLocalize).
    public static string language
    {
        get
        {
            if (texts == null) Load();
            return PlayerPrefs.GetString("Language", languages.Length > 0 ? languages[0] : "English");
        }
        set
        {
            PlayerPrefs.SetString("Language", value);
            PlayerPrefs.Save();
            foreach (UIRoot root in UnityEngine.Object.FindObjectsOfType<UIRoot>())
                root.BroadcastMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
        }
    }

    // The text of key in the chosen language (in the first language where it has none); a key the table lacks stands for itself.
    public static string Get(string key)
    {
        if (texts == null) Load();
        string[] row;
        if (key == null || !texts.TryGetValue(key, out row)) return key;
        int column = Array.IndexOf(languages, language);
        return column >= 0 && column < row.Length && row[column].Length > 0 ? row[column] : row[0];
    }

    public static string Format(string key, params object[] parameters) { return string.Format(Get(key), parameters); }

    static void Load()
    {
        texts = new Dictionary<string, string[]>();
        string path = Path.Combine(Application.dataPath, "Resources", "Localization.csv");
        if (!File.Exists(path))
        {
            Debug.LogWarning("Localization file not found: " + path);
            return;
        }
        string[] lines = File.ReadAllLines(path, Encoding.UTF8);
        if (lines.Length > 0) languages = Split(lines[0])[1..];
        for (int i = 1; i < lines.Length; i++)
        {
            string[] fields = Split(lines[i]);
            if (fields.Length > 1) texts[fields[0]] = fields[1..];
        }
    }

    // The fields of one CSV line; a field in quotes may hold commas and "" for a quote; \n stands for a line break.
    static string[] Split(string line)
    {
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
            else if (c == '"') quoted = !quoted;
            else if (c == ',' && !quoted) { fields.Add(field.ToString().Replace("\\n", "\n")); field.Length = 0; }
            else field.Append(c);
        }
        fields.Add(field.ToString().Replace("\\n", "\n"));
        return fields.ToArray();
    }
}
