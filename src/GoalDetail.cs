using Almevia;

/// <summary>
/// One goal of a level: its kind, what it asks for (an ingredient, recipe, blocker, collectible or
/// hidden object id, by GOAL_TYPE), how many are still to go and, for a recipe, its health.
/// </summary>
[System.Serializable]
public class GoalDetail
{
	private GoalType mGoalType;
	private int mSubType;
	private int mCount;
	private int mHealth;

	public GoalDetail(GoalType inGoalType, int inSubType, int inCount, int inHealth = 0)
	{
		mGoalType = inGoalType;
		mSubType = inSubType;
		mCount = inCount;
		mHealth = inHealth;
	}

	public GoalType GOAL_TYPE {
		get { return mGoalType; }
	}

	public int SubType {
		get { return mSubType; }
	}

	public int COUNT {
		get { return mCount; } set { mCount = value; }
	}

	public int HEALTH {
		get { return mHealth; }
	}
}

/// <summary>
/// The recipe goals of the level as RYGamePlayer keeps them for the recipe play, dummy recipes
/// included, beside the goals it shows.
/// </summary>
[System.Serializable]
public class GoalDetailTemp : GoalDetail
{
	public GoalDetailTemp(GoalType inGoalType, int inSubType, int inCount, int inHealth = 0)
		: base(inGoalType, inSubType, inCount, inHealth)
	{
	}
}
