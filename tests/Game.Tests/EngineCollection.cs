using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

namespace Game.Tests
{
	// Tests that touch the engine, PlayerPrefs, the game's singletons or its data folder run one at a time.
	[CollectionDefinition("Engine", DisableParallelization = true)]
	public class EngineCollection
	{
		// Once for the test process, before any test: a fresh data folder (PlayerPrefs and
		// RYConfigManager read it once per process), holding a badge chest configuration that
		// ConfigAndSaveTests reads back through RYConfigManager.
		[ModuleInitializer]
		internal static void UseFreshDataFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
			File.WriteAllText(Path.Combine(dir, "badge_chest_config.json"), "{\"enabled\":true,\"level\":12,\"target\":30,\"rewards\":["
				+ "{\"level_min\":1,\"level_max\":40,\"rewards\":[{\"type\":1,\"count\":100}]},"
				+ "{\"level_min\":41,\"level_max\":80,\"rewards\":[{\"type\":1,\"count\":250},{\"type\":2,\"count\":1}]}]}");
			// The game loads its configurations once; load them now, from this folder, whatever folder a later test moves to.
			RYConfigManager.SharedInstance();
		}
	}
}
