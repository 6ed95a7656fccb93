// Stand-in for UnityEngine.JsonUtility: hands on to Newtonsoft.Json with Unity's field rules (public or [SerializeField] fields, no properties).
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings { ContractResolver = new Serializer.FieldResolver() };

		public static string ToJson(object obj) { return obj is null ? "" : JsonConvert.SerializeObject(obj, s_Settings); }
		public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, s_Settings); }

		// Sets the fields that the JSON names on an existing object (prefab and asset descriptions).
		internal static void Overwrite(string json, object target) { JsonConvert.PopulateObject(json, target, s_Settings); }
	}
}
