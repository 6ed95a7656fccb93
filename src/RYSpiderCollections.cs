/*
 * Plays a collection effect for a blocker. It loads the blocker's skeleton data into the spin
 * view, picks a colour skin from the blocker and requests an empty animation name. If a particle
 * system is set, it applies the blocker's material and emits after a short delay. After
 * RYConstants.kOneSeconds, Finish frees the instance.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using Almevia;

public class RYSpiderCollections : RYCollectionBaseClass
{

    protected override void OnStartAnimation(IngredientBlockers blocker)
    {

        if (m_cellSpin != null)
        {   //get skeletonAsset
            Spine.Unity.SkeletonDataAsset skeletonDataAsset = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(blocker);
            m_cellSpin.setSkeletonAsset(skeletonDataAsset);

            string skinName = GetSkinName();
            string animationName = GetAnimationName();
            m_cellSpin.changeSkin(skinName);
            m_cellSpin.playAnimationNoRandom(animationName, false);
        }
        
      
        // The particles start from their own coroutine, so their delay runs alongside the finish
        // timer below.
        if(m_ParticleSystem != null)
        {
            StartCoroutine(WaitAndEmitParticles());
        }
       
        StartCoroutine(Wait());
    }

    IEnumerator WaitAndEmitParticles()
    {
        
        yield return RYConstants.kPointOneTwoSeconds;
        // The material is chosen by m_blocker, which Animate stores before OnStartAnimation runs;
        // m_renderer needs to be assigned whenever m_ParticleSystem is.
        m_renderer.material = RYCellDisplayManager.SharedInstance().GetMaterialForBlocker(m_blocker);
        m_ParticleSystem.Play();
    }

    IEnumerator Wait()
    {
        yield return RYConstants.kOneSeconds;
        Finish();
    }

    protected override string GetAnimationName()
    {
        return string.Empty;
    }

    /// <summary>
    /// Maps each of the five pot blockers to its colour skin, so eGreenPot gives "green". Any other
    /// blocker keeps "default".
    /// </summary>
    protected override string GetSkinName()
    {
        string skinName = "default";

        switch (m_blocker)
        {
            case IngredientBlockers.eRedPot:
                skinName = "red";
                break;
            case IngredientBlockers.eGreenPot:
                skinName = "green";
                break;
            case IngredientBlockers.ePinkPot:
                skinName = "pink";
                break;
            case IngredientBlockers.eBrownPot:
                skinName = "brown";
                break;
            case IngredientBlockers.eYellowPot:
                skinName = "yellow";
                break;
        }

        return skinName;
    }
}
