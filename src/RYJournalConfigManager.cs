using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// The chef journal's days, read from the chef_journal configuration file: { "enabled", "days": [
/// { "start_level", "end_level", "tasks": [ one entry a task, as TaskDetail reads it ] } ] },
/// day 1 first. Always reads the current file.
/// </summary>
public class RYJournalConfigManager
{
	private static RYJournalConfigManager mGlobalRef;

	public static RYJournalConfigManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYJournalConfigManager();
		}
		return mGlobalRef;
	}

	private List<object> Days
	{
		get { return RYConfigManager.Get(RYConfigManager.SharedInstance().GetConfigFile(ConfigFiles.eChefJournal), "days") as List<object> ?? new List<object>(); }
	}

	private Dictionary<string, object> Day(int inDay)
	{
		List<object> days = Days;
		return inDay >= 1 && inDay <= days.Count ? days[inDay - 1] as Dictionary<string, object> : null;
	}

	private List<object> Tasks(int inDay)
	{
		return RYConfigManager.Get(Day(inDay), "tasks") as List<object> ?? new List<object>();
	}

	public bool IsDayPresent(int inDay)
	{
		return Day(inDay) != null;
	}

	public int GetStartLevelNumber(int inDay)
	{
		return Convert.ToInt32(RYConfigManager.Get(Day(inDay), "start_level") ?? 0);
	}

	public int GetEndLevelNumber(int inDay)
	{
		return Convert.ToInt32(RYConfigManager.Get(Day(inDay), "end_level") ?? 0);
	}

	public int GetNumberOfTasks(int inDay)
	{
		return Tasks(inDay).Count;
	}

	/// <summary>
	/// The first day whose level range holds inLevel; 0 (no day) when none does.
	/// </summary>
	public int GetJournalDayForLevel(int inLevel)
	{
		for (int day = 1; IsDayPresent(day); day++)
		{
			if (inLevel >= GetStartLevelNumber(day) && inLevel <= GetEndLevelNumber(day))
				return day;
		}
		return 0;
	}

	/// <summary>
	/// The day's tasks as new TaskDetail objects, so each call gives its own copies to count down.
	/// </summary>
	public List<TaskDetail> GetTaskDetails(int inDay)
	{
		List<TaskDetail> tasks = new List<TaskDetail>();
		foreach (object task in Tasks(inDay))
		{
			if (task is Dictionary<string, object>)
				tasks.Add(new TaskDetail((Dictionary<string, object>)task));
		}
		return tasks;
	}
}
