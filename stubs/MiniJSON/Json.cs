// Stand-in for Facebook's MiniJSON, built on System.Text.Json: JSON text to and from plain objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, integers long, reals double; null if not JSON.</summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(EscapeControls(json)))
					return ToPlain(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>MiniJSON takes raw line breaks inside strings; System.Text.Json wants them escaped.</summary>
		static string EscapeControls(string json)
		{
			var sb = new StringBuilder(json.Length);
			bool inString = false, escaped = false;
			foreach (char c in json)
			{
				if (inString && c < ' ')
				{
					sb.Append("\\u").Append(((int)c).ToString("x4"));
					continue;
				}
				if (c == '"' && !escaped) inString = !inString;
				escaped = c == '\\' && !escaped;
				sb.Append(c);
			}
			return sb.ToString();
		}

		static object ToPlain(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = ToPlain(p.Value);
					return dict;
				case JsonValueKind.Array:
					var list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(ToPlain(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long l;
					return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		static readonly JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>Writes dictionaries, lists/arrays, strings, numbers (NaN/infinity as null), bools, null and enums (as numbers); other values as their ToString().</summary>
		public static string Serialize(object obj)
		{
			using (var stream = new MemoryStream())
			{
				using (var writer = new Utf8JsonWriter(stream, options))
					Write(writer, obj);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		static void Write(Utf8JsonWriter w, object value)
		{
			// MiniJSON instead writes an enum's name as a string and a NaN or infinite float as
			// bare unquoted text.
			if (value == null) w.WriteNullValue();
			else if (value is string || value is char) w.WriteStringValue(value.ToString());
			else if (value is bool) w.WriteBooleanValue((bool)value);
			else if (value is Enum) w.WriteNumberValue(Convert.ToInt64(value));
			else if (value is float) { float f = (float)value; if (float.IsFinite(f)) w.WriteNumberValue(f); else w.WriteNullValue(); }
			else if (value is double) { double d = (double)value; if (double.IsFinite(d)) w.WriteNumberValue(d); else w.WriteNullValue(); }
			else if (value is decimal) w.WriteNumberValue((decimal)value);
			else if (value is ulong) w.WriteNumberValue((ulong)value);
			else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long)
				w.WriteNumberValue(Convert.ToInt64(value));
			else if (value is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					w.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					Write(w, entry.Value);
				}
				w.WriteEndObject();
			}
			else if (value is IEnumerable)
			{
				w.WriteStartArray();
				foreach (object item in (IEnumerable)value) Write(w, item);
				w.WriteEndArray();
			}
			else w.WriteStringValue(value.ToString());
		}
	}
}
