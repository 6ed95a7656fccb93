/*
 * Plays a collection effect for a blocker. When it starts, it shrinks the spin view to 0.2 scale,
 * loads the blocker's skeleton data, applies the default skin and plays the break animation once.
 * After RYConstants.kOneSeconds, Finish hides the effect and frees the instance.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using Almevia;

public class RYMonsterCollections : RYCollectionBaseClass
{
    protected override void OnStartAnimation(IngredientBlockers blocker)
    {
        if (m_cellSpin != null)
        {
            //get skeletonAsset
            m_cellSpin.transform.localScale = Vector3.one * 0.2f;
            Spine.Unity.SkeletonDataAsset skeletonDataAsset = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(blocker);

            m_cellSpin.setSkeletonAsset(skeletonDataAsset);

            string skinName = GetSkinName();
            string animationName = GetAnimationName();
            m_cellSpin.changeSkin(skinName);
            m_cellSpin.playAnimationNoRandom(animationName, false);
        }
        StartCoroutine(Wait());
    }

    /// <summary>
    /// This runs whether or not a spin view is set, so the instance is freed either way.
    /// </summary>
    IEnumerator Wait()
    {
        yield return RYConstants.kOneSeconds;
        Finish();
    }

    protected override string GetAnimationName()
    {
        string animationName = "choco_eater_1_break";
        return animationName;
    }

    protected override string GetSkinName()
    {
        string skinName = "default";
        return skinName;
    }
}
