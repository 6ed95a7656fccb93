/// <summary>
/// DOTween ids of the tutorial hand's tweens, so each can be killed alone. They stay clear of the
/// other numeric ids the game gives its tweens.
/// </summary>
public enum TweenIDs
{
	GESTURE_ANIMATION = 1,
	SHOW_GESTURE_ALPHA = 2,
	HIDE_GESTURE_ALPHA = 3
}
