/*
 * Splits text on newlines into comma-separated key/value rows and builds a dictionary with both
 * sides trimmed. Null input is logged and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class DictionaryParser : MonoBehaviour {

	public static Dictionary<string, string> Parse(string text)
    {
        if (text == null)
        {
            Debug.Log("Text is null");
            return null;
        }
        string[] lines = text.Split(new char[] { '\n' });
        if (lines.Length == 0)
        {
            return null;
        }

        Dictionary<string, string> dict = new Dictionary<string, string>();
        foreach (string row in lines)
        {
            string[] fields = row.Split(new char[] { ',' });
            // A row such as "a,b,c" or a blank row does not give exactly two fields, so it is
            // logged and dropped. A repeated key keeps its last value. Trim also removes the '\r'
            // left by CRLF endings.
            if (fields.Length == 2)
            {
                dict[fields[0].Trim()] = fields[1].Trim();
            }
            else
            {
                Debug.LogError("Bad line:" + row);
            }
        }
        Debug.Log("Parsed dictionary: " + dict.Count);


        return dict;
	}
}
