// Stands in for the JSON parser class JSON (JsonDecode/JsonEncode between JSON text and Hashtable, ArrayList, string, number, bool), parsing through System.Text.Json.
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public static class JSON
{
    // The value of the text: objects as Hashtable, arrays as ArrayList, whole numbers as int (long when larger), others as double; null when the text isn't JSON
    public static object JsonDecode(string json)
    {
        if (string.IsNullOrEmpty(json)) return null;
        try
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return Decode(document.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object Decode(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty property in element.EnumerateObject()) table[property.Name] = Decode(property.Value);
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in element.EnumerateArray()) list.Add(Decode(item));
                return list;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                int i;
                long l;
                if (element.TryGetInt32(out i)) return i;
                if (element.TryGetInt64(out l)) return l;
                return element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

    // The JSON text of a Hashtable (or other dictionary), list, string, number or bool
    public static string JsonEncode(object value)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                Encode(writer, value);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    static void Encode(Utf8JsonWriter writer, object value)
    {
        if (value == null) writer.WriteNullValue();
        else if (value is string) writer.WriteStringValue((string)value);
        else if (value is bool) writer.WriteBooleanValue((bool)value);
        else if (value is IDictionary)
        {
            writer.WriteStartObject();
            foreach (DictionaryEntry entry in (IDictionary)value)
            {
                writer.WritePropertyName(entry.Key.ToString());
                Encode(writer, entry.Value);
            }
            writer.WriteEndObject();
        }
        else if (value is IEnumerable)
        {
            writer.WriteStartArray();
            foreach (object item in (IEnumerable)value) Encode(writer, item);
            writer.WriteEndArray();
        }
        else if (value is int || value is long || value is short || value is byte) writer.WriteNumberValue(System.Convert.ToInt64(value));
        else if (value is float || value is double || value is decimal) writer.WriteNumberValue(System.Convert.ToDouble(value));
        else writer.WriteStringValue(value.ToString());
    }
}
