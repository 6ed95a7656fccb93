/// <summary>
/// A command for the tutorial screen (RYTutorialInterface.UpdateDetails) with its argument: the
/// elements to hide, the hand's positions, the chef animation and so on.
/// </summary>
public class TutorialUIRelatedData
{
	public TutorialScreenCommand mType;
	public object mData;

	public TutorialUIRelatedData(TutorialScreenCommand inType, object inData = null)
	{
		mType = inType;
		mData = inData;
	}
}

/// <summary>
/// A command for the game play screen (RYGamePlayScreen.UpdateDetails).
/// </summary>
public class GameScreenUIRelatedData
{
	public GameScreenCommand mType;

	public GameScreenUIRelatedData(GameScreenCommand inType)
	{
		mType = inType;
	}
}
