using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// The running special event, read from the special_event configuration file: { "event_name",
/// "event_id", "eventtype", "heart_type", "event_duration_in_mins", "reset_level_on_fail",
/// "reward_details", "chef_details" and "level_map_chef_details" ([ { "chef_type", "chef_level" } ]),
/// "stage_details": [ { "levels": [ level details ] } ] } (keys as RYConfigManager.KeyOf gives
/// them for SpecialEventParam). Event levels are numbered from 10001 across the stages, each
/// stage counting at most RYSpecialEventManager.MAX_LEVEL_COUNT_PER_STAGE levels. Always reads
/// the current file, so a config update is seen at once.
/// </summary>
public class RYSpecialEventDetailManager
{
	private static RYSpecialEventDetailManager mGlobalRef;

	public static RYSpecialEventDetailManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYSpecialEventDetailManager();
		}
		return mGlobalRef;
	}

	private Dictionary<string, object> Details
	{
		get { return RYConfigManager.SharedInstance().GetConfigFile(ConfigFiles.eSpecialEvent); }
	}

	/// <summary>
	/// The raw value for inParam, or null when the event has none.
	/// </summary>
	public object GetDataFromParam(SpecialEventParam inParam)
	{
		return RYConfigManager.Get(Details, RYConfigManager.KeyOf(inParam));
	}

	private List<object> Stages
	{
		get { return GetDataFromParam(SpecialEventParam.eStageDetails) as List<object> ?? new List<object>(); }
	}

	private List<object> Chefs
	{
		get { return GetDataFromParam(SpecialEventParam.eChefDetails) as List<object> ?? new List<object>(); }
	}

	public int GetSpecialEventStageCount()
	{
		return Stages.Count;
	}

	/// <summary>
	/// The stage's level list as configured; empty for a stage that does not exist.
	/// </summary>
	public List<object> GetLevelDataStage(int inStage)
	{
		List<object> stages = Stages;
		Dictionary<string, object> stage = inStage >= 0 && inStage < stages.Count ? stages[inStage] as Dictionary<string, object> : null;
		return RYConfigManager.Get(stage, "levels") as List<object> ?? new List<object>();
	}

	/// <summary>
	/// The levels the stage counts: its list, capped at MAX_LEVEL_COUNT_PER_STAGE.
	/// </summary>
	public int GetTotalLevelCountInStage(int inStage)
	{
		return Math.Min(GetLevelDataStage(inStage).Count, RYSpecialEventManager.SharedInstance().MAX_LEVEL_COUNT_PER_STAGE);
	}

	/// <summary>
	/// Levels of every stage up to and including the selected one.
	/// </summary>
	public int GetTotalLevelCountTillCurrentStage()
	{
		return CountUpTo(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX);
	}

	public int GetTotalLevelCountInAllStage()
	{
		return CountUpTo(Stages.Count - 1);
	}

	private int CountUpTo(int inLastStage)
	{
		int count = 0;
		for (int stage = 0; stage <= inLastStage; stage++)
			count += GetTotalLevelCountInStage(stage);
		return count;
	}

	/// <summary>
	/// The key that marks a stage's reward as claimed in the event's user progress.
	/// </summary>
	public string GetKeyForStage(int inStage)
	{
		return string.Format("stage_{0}", inStage);
	}

	public string GetKeyForCurrentStage()
	{
		return GetKeyForStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX);
	}

	/// <summary>
	/// The event's levels as a level file: "level_10001" and on, in stage order.
	/// </summary>
	public Dictionary<string, object> GetLevelDetails()
	{
		Dictionary<string, object> levels = new Dictionary<string, object>();
		int levelNumber = 10000;
		for (int stage = 0; stage < Stages.Count; stage++)
		{
			List<object> stageLevels = GetLevelDataStage(stage);
			int count = GetTotalLevelCountInStage(stage);
			for (int i = 0; i < count; i++)
				levels["level_" + (++levelNumber)] = stageLevels[i];
		}
		return levels;
	}

	/// <summary>
	/// The event's chefs (entries whose "chef_type" is not -1), in a new list.
	/// </summary>
	public List<int> GetAvailableChefsToUse()
	{
		List<int> chefs = new List<int>();
		foreach (Dictionary<string, object> chef in ChefEntries())
		{
			int id = Convert.ToInt32(chef["chef_type"]);
			if (id != -1)
				chefs.Add(id);
		}
		return chefs;
	}

	public bool IsSpecialEventChef(ChefType inChef)
	{
		return ChefEntry(inChef) != null;
	}

	/// <summary>
	/// The evolve level the event gives the chef ("chef_level"), 1 when none is set.
	/// </summary>
	public int GetChefLevel(ChefType inChef)
	{
		return Convert.ToInt32(RYConfigManager.Get(ChefEntry(inChef), "chef_level") ?? 1);
	}

	private Dictionary<string, object> ChefEntry(ChefType inChef)
	{
		foreach (Dictionary<string, object> chef in ChefEntries())
		{
			if (Convert.ToInt32(chef["chef_type"]) == (int)inChef)
				return chef;
		}
		return null;
	}

	private List<Dictionary<string, object>> ChefEntries()
	{
		List<Dictionary<string, object>> entries = new List<Dictionary<string, object>>();
		foreach (object chef in Chefs)
		{
			Dictionary<string, object> dict = chef as Dictionary<string, object>;
			if (dict != null && dict.ContainsKey("chef_type"))
				entries.Add(dict);
		}
		return entries;
	}
}
