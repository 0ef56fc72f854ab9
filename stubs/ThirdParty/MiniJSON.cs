// Stand-in for Prime31's MiniJSON: JSON text to Hashtable/ArrayList/double/string/bool/null and back; parsing is done by System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public static class MiniJSON
{
	static readonly JsonSerializerOptions StringOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	// The value of the JSON text, or null when the text is not valid JSON.
	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) return Decode(doc.RootElement);
		}
		catch (JsonException) { return null; }
	}

	static object Decode(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Decode(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(Decode(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	public static string jsonEncode(object json)
	{
		StringBuilder sb = new StringBuilder();
		Encode(json, sb);
		return sb.ToString();
	}

	static void Encode(object value, StringBuilder sb)
	{
		if (value == null) sb.Append("null");
		else if (value is string || value is char) sb.Append(JsonSerializer.Serialize(value.ToString(), StringOptions));
		else if (value is bool) sb.Append((bool)value ? "true" : "false");
		else if (value is IDictionary)
		{
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry e in (IDictionary)value)
			{
				if (!first) sb.Append(',');
				first = false;
				Encode(e.Key.ToString(), sb);
				sb.Append(':');
				Encode(e.Value, sb);
			}
			sb.Append('}');
		}
		else if (value is IList)
		{
			sb.Append('[');
			bool first = true;
			foreach (object item in (IList)value)
			{
				if (!first) sb.Append(',');
				first = false;
				Encode(item, sb);
			}
			sb.Append(']');
		}
		else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
			|| value is long || value is ulong || value is float || value is double || value is decimal)
			sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
		else Encode(value.ToString(), sb);
	}
}
