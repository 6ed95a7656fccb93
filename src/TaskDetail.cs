using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// One task of a journal day, read from its entry in the chef_journal configuration:
/// { "type": JournalTaskType, "count", "desc_key", "is_new", and what the task asks for:
/// "level", "chef_id", "evolve_level", "upgrade_level", "recipe_ids": [...] }. COUNT is what is
/// left to do and IS_COMPLETE its state, both kept up by RYJournalManager.
/// </summary>
public class TaskDetail
{
	public TaskDetail(Dictionary<string, object> inTask)
	{
		TASK_TYPE = (JournalTaskType)ReadInt(inTask, "type");
		COUNT = ReadInt(inTask, "count");
		DESCRIPTION_KEY = RYConfigManager.Get(inTask, "desc_key") as string ?? string.Empty;
		IS_NEW_JOURNAL_TASK = Convert.ToBoolean(RYConfigManager.Get(inTask, "is_new") ?? false);
		LEVEL_NUMBER = ReadInt(inTask, "level");
		CHEF_ID = ReadInt(inTask, "chef_id");
		EVOLVE_LEVEL = ReadInt(inTask, "evolve_level");
		UPGRADE_LEVEL = ReadInt(inTask, "upgrade_level");
		RECIPE_ID = new List<int>();
		List<object> recipes = RYConfigManager.Get(inTask, "recipe_ids") as List<object>;
		if (recipes != null) {
			foreach (object recipe in recipes)
				RECIPE_ID.Add(Convert.ToInt32(recipe));
		}
	}

	public JournalTaskType TASK_TYPE { get; private set; }
	public int COUNT { get; set; }
	public bool IS_COMPLETE { get; set; }
	public bool IS_NEW_JOURNAL_TASK { get; private set; }
	public string DESCRIPTION_KEY { get; private set; }
	public int LEVEL_NUMBER { get; private set; }
	public int CHEF_ID { get; private set; }
	public int EVOLVE_LEVEL { get; private set; }
	public int UPGRADE_LEVEL { get; private set; }
	public List<int> RECIPE_ID { get; private set; }

	private static int ReadInt(Dictionary<string, object> inTask, string inKey)
	{
		return Convert.ToInt32(RYConfigManager.Get(inTask, inKey) ?? 0);
	}
}
