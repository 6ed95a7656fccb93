using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Engine")]
	public class ConfigAndSaveTests
	{
		[Fact]
		public void ConfigGettersReadTheGameSettingsFileInTheDataFolder()
		{
			// game_settings.json is written as plain JSON by EngineCollection before anything loads.
			Assert.Equal(5, RYConfigManager.SharedInstance().getMaxHeartsCount());
			Assert.Equal(30, RYConfigManager.SharedInstance().getRefillMinutesForEachHeart());
		}

		[Fact]
		public void SavedFileIsEncodedOnDiskAndLoadsBackUnchanged()
		{
			string json = "{\"heart_counts\":3,\"user_name\":\"Chef Zoë\"}";
			Assert.True(RYUtilities.SaveToFile("user_details", Encoding.UTF8.GetBytes(json), Application.persistentDataPath));
			byte[] onDisk = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "user_details.json"));
			Assert.NotEqual(Encoding.UTF8.GetBytes(json), onDisk);
			Assert.Equal(json, RYUtilities.LoadFromFile("user_details"));
		}
	}
}
