using UnityEngine;

/// <summary>
/// The curves of the reward meter: how the gold bar and star rewards run over its progress.
/// </summary>
public class RewardCreditData : ScriptableObject
{
	public AnimationCurve goldRewardCurve = new AnimationCurve();
	public AnimationCurve starRewardCurve = new AnimationCurve();
}
