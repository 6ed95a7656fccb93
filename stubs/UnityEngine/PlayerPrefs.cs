// Stand-in for UnityEngine.PlayerPrefs: kept in a plain JSON file, playerprefs.json in Application.persistentDataPath, read on first use and written by Save() and on quit.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal sealed class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		internal static Store s_Store;

		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		static Store Prefs => s_Store ??= File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();

		public static void SetInt(string key, int value) { DeleteKey(key); Prefs.ints[key] = value; }
		public static void SetFloat(string key, float value) { DeleteKey(key); Prefs.floats[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); Prefs.strings[key] = value; }

		public static int GetInt(string key, int defaultValue = 0) { return Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Prefs.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }

		public static bool HasKey(string key) { return Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			Prefs.ints.Remove(key);
			Prefs.floats.Remove(key);
			Prefs.strings.Remove(key);
		}

		public static void DeleteAll() { s_Store = new Store(); }

		public static void Save()
		{
			if (s_Store is not null) File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_Store, Formatting.Indented));
		}
	}
}
