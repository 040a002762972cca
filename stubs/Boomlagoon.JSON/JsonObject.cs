// Stand-in for the Boomlagoon.JSON library: JsonObject, read through System.Text.Json and written back as JSON text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace Boomlagoon.JSON
{
	/// <summary>
	/// Parse reads text with System.Text.Json and gives null for empty text, malformed text or a
	/// root that is not an object. A duplicate key keeps its last value. The getters return a value
	/// only when the key holds the asked type; otherwise they return an empty string, NaN, 0, false
	/// or null. ToString writes compact JSON with relaxed escaping.
	/// </summary>
	public class JsonObject : IEnumerable<KeyValuePair<string, JSONValue>>
	{
		readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

		public static JsonObject Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(text))
				{
					return JSONValue.FromElement(document.RootElement).Obj;
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public void Add(string key, JSONValue value)
		{
			values[key] = value ?? new JSONValue((JsonObject)null);
		}

		public string GetString(string key)
		{
			JSONValue value = Find(key, JSONValueType.String);
			return value == null ? string.Empty : value.Str;
		}

		public double GetNumber(string key)
		{
			JSONValue value = Find(key, JSONValueType.Number);
			return value == null ? double.NaN : value.Number;
		}

		public long GetLong(string key)
		{
			JSONValue value = Find(key, JSONValueType.Number);
			return value == null ? 0 : value.Long;
		}

		public bool GetBoolean(string key)
		{
			JSONValue value = Find(key, JSONValueType.Boolean);
			return value != null && value.Boolean;
		}

		public JsonObject GetObject(string key)
		{
			JSONValue value = Find(key, JSONValueType.Object);
			return value == null ? null : value.Obj;
		}

		public JSONArray GetArray(string key)
		{
			JSONValue value = Find(key, JSONValueType.Array);
			return value == null ? null : value.Array;
		}

		// Read back as written by the callers: an array [x, y].
		public Vector2 GetVector2(string key)
		{
			JSONArray array = GetArray(key);
			if (array == null || array.values.Count < 2)
			{
				return new Vector2();
			}
			return new Vector2((float)array.values[0].Number, (float)array.values[1].Number);
		}

		JSONValue Find(string key, JSONValueType type)
		{
			JSONValue value;
			return values.TryGetValue(key, out value) && value.Type == type ? value : null;
		}

		public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator()
		{
			return values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal void WriteTo(Utf8JsonWriter writer)
		{
			writer.WriteStartObject();
			foreach (KeyValuePair<string, JSONValue> pair in values)
			{
				writer.WritePropertyName(pair.Key);
				pair.Value.WriteTo(writer);
			}
			writer.WriteEndObject();
		}

		public override string ToString()
		{
			return Write(WriteTo);
		}

		internal static string Write(Action<Utf8JsonWriter> write)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					write(writer);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}
	}
}
