// Stand-in for UnityEngine's Application, SystemInfo, QualitySettings and StackTraceUtility: a headless Android player on this machine.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string s_DataPath;

		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static string version => "1.8.2";
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;

		// The Assets folder: beside the built program, else in the current directory or one above it.
		public static string dataPath
		{
			get
			{
				if (s_DataPath is not null) return s_DataPath;
				string near = Path.Combine(AppContext.BaseDirectory, "Assets");
				for (var dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir is not null && !Directory.Exists(near); dir = dir.Parent)
					if (Directory.Exists(Path.Combine(dir.FullName, "Assets"))) return s_DataPath = Path.Combine(dir.FullName, "Assets");
				return s_DataPath = near;
			}
		}

		public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

		// GAME_DATA_DIR, else a folder under the user's home.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cooking-puzzle");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		// No browser here.
		public static void OpenURL(string url) { }

		// The frame loop stops after this frame (see HeadlessEngine.QuitRequested).
		public static void Quit() { HeadlessEngine.QuitRequested = true; }

		// No advertising identifier on this device: the request is refused and the callback not called.
		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) { return false; }
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Headless";
		public static string deviceName => "Headless";
		// This install's id: made once for each data folder and kept there.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "device_id");
				if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file);
			}
		}
		public static string operatingSystem => "Android OS (headless)";
		public static int processorCount => Environment.ProcessorCount;
		public static int systemMemorySize => 4096;
		public static int graphicsMemorySize => 1024;
	}

	public static class QualitySettings
	{
		// Nothing is drawn, so the level is only kept.
		static int s_Level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { s_Level = index; }
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace() { return Environment.StackTrace; }
	}
}
