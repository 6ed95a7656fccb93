/// <summary>
/// Indices into RYTutorialInterface's position anchors: the tutorial dialogue is placed beside the
/// anchor of its position (offset by its own size), the tutorial chef on it.
/// </summary>
public enum TutorialDialoguePositions
{
	eLeft = 0,
	eRight,
	eBottomLeft,
	eBottomRight,
	eMidLeft,
	eMidLeftPlus,
	eTeamSelection
}

/// <summary>
/// Indices into RYTutorialInterface's position anchors for the tutorial chef.
/// </summary>
public enum TutorialChefPositions
{
	eLeft = 0,
	eRight,
	eBottomLeft,
	eBottomRight,
	eMidLeft,
	eMidLeftPlus,
	eTeamSelection
}
