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
		// RYConfigManager read it once per process), holding the hearts settings the game reads.
		[ModuleInitializer]
		internal static void UseFreshDataFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
			File.WriteAllText(Path.Combine(dir, "game_settings.json"), "{\"max_hearts\":5,\"heart_refill_minutes\":30}");
		}
	}
}
