// Stand-in for the Boomlagoon.JSON library: JSONValue (one JSON value of any kind), JSONArray and JSONValueType.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	/// <summary>
	/// Holds one JSON value of any kind. Type says which property carries the data. The implicit
	/// conversions from string, double, bool, JsonObject and JSONArray build these values, and a
	/// null reference gives type Null. FromElement turns a System.Text.Json element tree into
	/// nested JsonObject and JSONArray values. WriteTo writes a value back as JSON text through
	/// JsonObject.Write.
	/// </summary>
	public enum JSONValueType
	{
		String,
		Number,
		Object,
		Array,
		Boolean,
		Null
	}

	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		public string Str { get; private set; }
		public double Number { get; private set; }
		public bool Boolean { get; private set; }
		public JsonObject Obj { get; private set; }
		public JSONArray Array { get; private set; }

		public long Long
		{
			get { return (long)Number; }
		}

		public ulong Ulong
		{
			get { return (ulong)Number; }
		}

		JSONValue()
		{
		}

		public JSONValue(JsonObject value)
		{
			Type = value == null ? JSONValueType.Null : JSONValueType.Object;
			Obj = value;
		}

		public static implicit operator JSONValue(JsonObject value)
		{
			return new JSONValue(value);
		}

		public static implicit operator JSONValue(JSONArray value)
		{
			return new JSONValue { Type = value == null ? JSONValueType.Null : JSONValueType.Array, Array = value };
		}

		public static implicit operator JSONValue(string value)
		{
			return new JSONValue { Type = value == null ? JSONValueType.Null : JSONValueType.String, Str = value };
		}

		public static implicit operator JSONValue(double value)
		{
			return new JSONValue { Type = JSONValueType.Number, Number = value };
		}

		public static implicit operator JSONValue(bool value)
		{
			return new JSONValue { Type = JSONValueType.Boolean, Boolean = value };
		}

		internal static JSONValue FromElement(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					JsonObject obj = new JsonObject();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						obj.Add(property.Name, FromElement(property.Value));
					}
					return obj;
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in element.EnumerateArray())
					{
						array.Add(FromElement(item));
					}
					return array;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					return element.GetDouble();
				case JsonValueKind.True:
				case JsonValueKind.False:
					return element.GetBoolean();
				default:
					return new JSONValue((JsonObject)null);
			}
		}

		internal void WriteTo(Utf8JsonWriter writer)
		{
			switch (Type)
			{
				case JSONValueType.String: writer.WriteStringValue(Str); break;
				case JSONValueType.Number: writer.WriteNumberValue(Number); break;
				case JSONValueType.Boolean: writer.WriteBooleanValue(Boolean); break;
				case JSONValueType.Object: Obj.WriteTo(writer); break;
				case JSONValueType.Array: Array.WriteTo(writer); break;
				default: writer.WriteNullValue(); break;
			}
		}

		public override string ToString()
		{
			return JsonObject.Write(WriteTo);
		}
	}

	public class JSONArray : IEnumerable<JSONValue>
	{
		internal readonly List<JSONValue> values = new List<JSONValue>();

		public void Add(JSONValue value)
		{
			values.Add(value ?? new JSONValue((JsonObject)null));
		}

		public IEnumerator<JSONValue> GetEnumerator()
		{
			return values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal void WriteTo(Utf8JsonWriter writer)
		{
			writer.WriteStartArray();
			foreach (JSONValue value in values)
			{
				value.WriteTo(writer);
			}
			writer.WriteEndArray();
		}

		public override string ToString()
		{
			return JsonObject.Write(WriteTo);
		}
	}
}
