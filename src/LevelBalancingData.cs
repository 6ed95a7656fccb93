/*
 * Unity asset, created from the editor's asset menu, that holds three arrays of animation curves
 * for level balancing.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LevelBalancingData", menuName = "Level Balance", order = 1)]
public class LevelBalancingData : ScriptableObject
{
    public AnimationCurve[] attemptCurve;

    public AnimationCurve[] moveCurve;

    [Header("MOVES CURVE AFTER MAX ATTEMPTS")]
    public AnimationCurve[] moveCurveAfterMaxAttempts;
}
