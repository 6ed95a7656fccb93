/*
 * Goal-complete Spine animation whose renderer is set to sorting order 40 each time it is enabled.
 */
using Spine.Unity;
using UnityEngine;
using DG.Tweening;
using Almevia.SpineController;

public class RYRecipeGoalCompleteAnimation : RYSpineAnimationModel
{
    [SerializeField]
    SkeletonDataAsset mAsset = null;

    [SerializeField]
    Renderer mRenderer;

    void OnEnable()
    {
        mRenderer.sortingOrder = 40;
    }
}
