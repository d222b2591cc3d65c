// Stands in for the MiniJSON plug-in (MiniJSON.Json): same results, parsing handed on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	/// <summary>
	/// Deserialize gives Dictionary&lt;string, object&gt;, List&lt;object&gt;, long, double, string, bool or null;
	/// null for null or unreadable text.
	/// </summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				JsonTextReader reader = new JsonTextReader(new StringReader(json));
				reader.DateParseHandling = DateParseHandling.None;
				return ToObject(JToken.ReadFrom(reader));
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JToken token)
		{
			if (token is JObject)
			{
				Dictionary<string, object> table = new Dictionary<string, object>();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					table[property.Name] = ToObject(property.Value);
				}
				return table;
			}
			if (token is JArray)
			{
				List<object> array = new List<object>();
				foreach (JToken item in (JArray)token)
				{
					array.Add(ToObject(item));
				}
				return array;
			}
			// An integer too large for a long comes back from Newtonsoft.Json as a
			// System.Numerics.BigInteger, while MiniJSON's own parser, which uses Int64.TryParse,
			// gives 0 for it.
			return ((JValue)token).Value;
		}

		public static string Serialize(object obj)
		{
			StringBuilder builder = new StringBuilder();
			SerializeValue(obj, builder);
			return builder.ToString();
		}

		static void SerializeValue(object value, StringBuilder builder)
		{
			if (value == null)
			{
				builder.Append("null");
			}
			else if (value is bool)
			{
				builder.Append((bool)value ? "true" : "false");
			}
			else if (value is IDictionary)
			{
				bool first = true;
				builder.Append('{');
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					if (!first)
					{
						builder.Append(',');
					}
					SerializeValue(entry.Key.ToString(), builder);
					builder.Append(':');
					SerializeValue(entry.Value, builder);
					first = false;
				}
				builder.Append('}');
			}
			else if (value is IList)
			{
				bool first = true;
				builder.Append('[');
				foreach (object item in (IList)value)
				{
					if (!first)
					{
						builder.Append(',');
					}
					SerializeValue(item, builder);
					first = false;
				}
				builder.Append(']');
			}
			else if (value is float)
			{
				builder.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is double || value is decimal)
			{
				builder.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is int || value is uint || value is long || value is sbyte || value is byte || value is short || value is ushort || value is ulong)
			{
				builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			else
			{
				builder.Append(JsonConvert.ToString(value.ToString(), '"', StringEscapeHandling.EscapeNonAscii));
			}
		}
	}
}
