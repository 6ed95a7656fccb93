// Stand-in for MiniJSON's Json: reads and writes JSON through Newtonsoft.Json, as a tree of Dictionary<string, object>, List<object>, string, long, double, bool and null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Null for null or text that is not JSON. Numbers without a fraction are long, others
		/// double; strings that look like dates stay strings.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
				{
					reader.DateParseHandling = DateParseHandling.None;
					reader.FloatParseHandling = FloatParseHandling.Double;
					return FromToken(JToken.ReadFrom(reader));
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object FromToken(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JProperty property in ((JObject)token).Properties())
						dict[property.Name] = FromToken(property.Value);
					return dict;
				case JTokenType.Array:
					List<object> list = new List<object>();
					foreach (JToken item in (JArray)token)
						list.Add(FromToken(item));
					return list;
				case JTokenType.Integer:
					// Past the range of long, Newtonsoft gives a BigInteger; MiniJSON would give a double.
					object value = ((JValue)token).Value;
					return value is long ? value : (double)(BigInteger)value;
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}

		/// <summary>
		/// Dictionaries become objects (keys as text), lists and arrays become arrays, numbers stay
		/// numbers (float and double written as "R", so 1f is 1), and anything else is written as its
		/// ToString() text, as MiniJSON does.
		/// </summary>
		public static string Serialize(object obj)
		{
			return ToToken(obj).ToString(Formatting.None);
		}

		static JToken ToToken(object value)
		{
			if (value == null)
				return JValue.CreateNull();
			if (value is string || value is bool)
				return new JValue(value);
			if (value is IDictionary)
			{
				JObject obj = new JObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
					obj[entry.Key.ToString()] = ToToken(entry.Value);
				return obj;
			}
			if (value is IList)
			{
				JArray array = new JArray();
				foreach (object item in (IList)value)
					array.Add(ToToken(item));
				return array;
			}
			if (value is char)
				return new JValue(value.ToString());
			if (value is float)
				return new JRaw(((float)value).ToString("R", CultureInfo.InvariantCulture));
			if (value is double)
				return new JRaw(((double)value).ToString("R", CultureInfo.InvariantCulture));
			if (value is int || value is uint || value is long || value is sbyte || value is byte || value is short || value is ushort || value is ulong || value is decimal)
				return new JValue(value);
			return new JValue(value.ToString());
		}
	}
}
