// Stands in for NGUI's Localization (texts by key from the game's text table Resources/Localization.csv beside the program: a KEY,English header, then a key and its text per line).
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string> texts;

    // The text of key; a key the table lacks stands for itself.
    public static string Get(string key)
    {
        if (texts == null) Load();
        string text;
        return key != null && texts.TryGetValue(key, out text) ? text : key;
    }

    public static string Format(string key, params object[] parameters) { return string.Format(Get(key), parameters); }

    static void Load()
    {
        texts = new Dictionary<string, string>();
        string path = Path.Combine(Application.dataPath, "Resources", "Localization.csv");
        if (!File.Exists(path))
        {
            Debug.LogWarning("Localization file not found: " + path);
            return;
        }
        string[] lines = File.ReadAllLines(path, Encoding.UTF8);
        for (int i = 1; i < lines.Length; i++)
        {
            string[] fields = Split(lines[i]);
            if (fields.Length > 1) texts[fields[0]] = fields[1];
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
