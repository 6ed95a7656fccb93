/*
 * Checks that the badge chest config is read and gives rewards by level band, and that a saved
 * file is stored encoded on disk yet loads back as the same text.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Engine")]
	public class ConfigAndSaveTests
	{
		[Fact]
		public void BadgeChestConfigIsReadFromTheDataFolderAndGivesTheRewardsOfTheLevelsBand()
		{
			// badge_chest_config.json is written as plain JSON by EngineCollection before anything loads.
			var chest = RYConfigManager.SharedInstance().BadgeChestConfig;
			Assert.True(chest.IsBadgeChestEnabled);
			Assert.Equal(30, chest.Target);
			// Level 41 falls in a band with two rewards, level 40 in one with a single reward of
			// 100, and level 81 in no band at all.
			Assert.Equal(new[] { 250, 1 }, chest.GetRewardForLevel(41).Select(r => r.Count));
			Assert.Equal(100, chest.GetRewardForLevel(40).Single().Count);
			Assert.Null(chest.GetRewardForLevel(81));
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
