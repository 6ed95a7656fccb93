/*
 * Plays the pick-up effect for one cleared blocker cell and then flies it into its slot on the
 * goal panel. startAnimation sets up the Spine skeleton, skin and loop, then runs CollectionAnim,
 * a short dip with the backgrounds fading in. Its tween completion runs pulledOut, which flies the
 * object along a curved path to destinationPosition. moveCompleted then hides the object and tells
 * RYGamePlayer to update the panel for m_blockerId. m_isInUse is set while any of these sequences
 * runs and cleared at its end, and isAvailable reports it so idle instances can be reused.
 * startOtherAnimation and StartAnimation are shorter moves to a given position that hide the
 * object and clear the flag without touching the goal panel.
 */
using UnityEngine;
using Almevia.UserInterface;
using Almevia;
using DG.Tweening;
using System.Collections.Generic;
using Spine.Unity;

public class RYGenericGoalCollection : MonoBehaviour {

    private Vector3 mAllocatedPosition;

    public ParticleSystem m_partSystem;
    public cellSpinAnimationModel m_cellSpinModel;
    [SerializeField]
    private SpriteRenderer yellowBackground;
    [SerializeField] private SpriteRenderer redBackground;
    /// <summary>
    /// Holds the blocker type as passed in, before startAnimation folds jam and icing types
    /// together. It drives the animation name and the goal-panel update.
    /// </summary>
    private IngredientBlockers m_blockerId;
    bool m_isInUse = false;
    public void startAnimation(Vector3 pos, IngredientBlockers type, IngredientsType typeIng)
    {
        m_cellSpinModel.gameObject.transform.DOKill();
        // The spin model starts at 0.2 scale, and CollectionAnim later adds 0.3 to it with a
        // relative tween, giving 0.5.
        m_cellSpinModel.gameObject.transform.localScale = Vector3.one * 0.2f;
        gameObject.SetActive(true);
        // The scale is chosen from the type as passed in, so only a real eJamJarStack gets 0.75.
        // eJamJarQueue and eIcingFlowers keep full scale even though they are folded in below.
        gameObject.transform.localScale = getLocalScale(type);

        // Both backgrounds start fully transparent so animateImageAlpha can fade them in from
        // zero.
        var first = yellowBackground.color;
        first.a = 0;
        yellowBackground.color = first;
        var second = redBackground.color;
        second.a = 0;
        redBackground.color = second;
     
        SkeletonDataAsset skeldata = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(type);
        // m_blockerId must be set before getCollectionAnimationNameForBlocker runs, because that
        // method reads the field, not a parameter.
        m_blockerId = type;
        m_cellSpinModel.setSkeletonAsset(skeldata);
        // From here the local type is eJamJarStack for all three jam and icing types. It selects
        // the coloured skin, the path offsets and the sound, while m_blockerId keeps the original
        // type.
        if (type == IngredientBlockers.eIcingFlowers || type == IngredientBlockers.eJamJarQueue || type == IngredientBlockers.eJamJarStack)
        {
            type = IngredientBlockers.eJamJarStack;
        }

        string skinName = getSkinName(type, typeIng);
        
        m_cellSpinModel.changeSkin(skinName);

        m_cellSpinModel.GetComponent<Renderer>().sortingOrder = 40;
        m_cellSpinModel.playAnimationNoRandom(getCollectionAnimationNameForBlocker(), true);

        m_isInUse = true;

        CollectionAnim(type);

        if (type == IngredientBlockers.eMussels)
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_pumpkin_collection, false, 0.0f, 1, 1);
        else
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chocolate_collection_01, false, 0.0f, 1, 1);
    }

    private Vector3 getLocalScale(IngredientBlockers type)
    {
        Vector3 scale = Vector3.one;

        switch (type)
        {
            case IngredientBlockers.eJamJarStack:
                scale = Vector3.one * 0.75f;
                break;
            default:
                scale = Vector3.one;
                break;
        }
        return scale;

    }

    /// <summary>
    /// Only eJamJarStack gets a colour skin chosen by ingredient type. Every other blocker, and any
    /// ingredient type not listed, stays "default".
    /// </summary>
    private string getSkinName(IngredientBlockers blocker, IngredientsType ingType)
    {
        string skinName = "default";
        switch (blocker)
        {
            case IngredientBlockers.eJamJarStack:
                switch (ingType)
                {
                    case IngredientsType.eFruits:
                        skinName = "red";
                        break;

                    case IngredientsType.eVeggies:
                        skinName = "green";
                        break;

                    case IngredientsType.eMeat:
                        skinName = "pink";
                        break;

                    case IngredientsType.eMilkProducts:
                        skinName = "yellow";
                        break;

                    case IngredientsType.eSpices:
                        skinName = "brown";
                        break;
                }

                break;
        }

        return skinName;
    }

    /// <summary>
    /// Maps the stored blocker type to its Spine loop name. Several types share a loop, such as
    /// "b_lvl_1_idle" for bread, mussels and bunny. Unlisted types return string.Empty.
    /// </summary>
    private string getCollectionAnimationNameForBlocker()
    {
        string animation = string.Empty;
        switch (m_blockerId)
        {
            case IngredientBlockers.eBread:
                animation = "b_lvl_1_idle";
                break;

            case IngredientBlockers.ePopCorn:
                animation = "finish";
                break;

            case IngredientBlockers.eCrabCrate:
                animation = "crab_bounce";
                break;

            case IngredientBlockers.eJamJarStack:
                animation = "j_lvl_1_idle";
                break;

            case IngredientBlockers.eJamJarQueue:
                animation = "j_lvl_1_idle";
                break;

            case IngredientBlockers.eMussels:
                animation = "b_lvl_1_idle";
                break;

            case IngredientBlockers.eIcingFlowers:
                animation = "idle";
                break;

            case IngredientBlockers.eJumpingBunny:
                animation = "b_lvl_1_idle";
                break;

            case IngredientBlockers.eHoneyJar:
                animation = "idle_0";
                break;

            case IngredientBlockers.eHoney:
                animation = "idle_0";
                break;
        }
        return animation;
    }

    void animateImageAlpha()
    {
        yellowBackground.DOFade(1, 0.5f).OnComplete(animateAlphaComplete);
       
        redBackground.DOFade(1, 0.5f).OnComplete(animateAlphaComplete);
       
    }

    void animateAlphaComplete()
    {

    }
    public bool isAvailable()
    {
        return !m_isInUse;
    }

    /// <summary>
    /// Final step of the startAnimation sequence. A zero scale hides the object while keeping it
    /// active, and clearing the flag makes it available for reuse.
    /// </summary>
    void moveCompleted()
    {
        gameObject.transform.localScale = Vector3.zero;
        m_isInUse = false;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01, false, 0.0f, 1, 1);
        RYGamePlayer.SharedInstance().updateBlockerGoalsPanel(m_blockerId);
    }

    Vector3 destinationPosition()
    {
        Vector3 vPos = new Vector3(-2.5f, 5, 0);
        RYGamePlayScreen gameScreen =
            RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(
                UserInterfaceStates.GameScene) as RYGamePlayScreen;

        // The slot index counts one slot for a recipe goal, wherever it sits in the list, plus one
        // for each non-recipe goal before the matching blocker goal. For goals [Blockers(other),
        // Recipe, Blockers(this)], the first loop gives 1 and the second adds 1 at i=0, skips i=1
        // and stops at i=2, so the index is 2. With no match, every non-recipe goal is counted.
        int goalDetailsIndex = 0;
        List<GoalDetail> goalDetails = RYGamePlayer.SharedInstance().GOAL_DETAILS;
        for(int i = 0; i < goalDetails.Count; i++)
        {
            if(goalDetails[i].GOAL_TYPE == GoalType.eRecipe)
            {
                goalDetailsIndex += 1;
                break;
            }

        }

        for(int i = 0; i < goalDetails.Count; i++)
        {
            if(goalDetails[i].GOAL_TYPE == GoalType.eBlockers && goalDetails[i].SubType == (int)m_blockerId)
            {
                break;
            }
            else
            {
                if(goalDetails[i].GOAL_TYPE != GoalType.eRecipe)
                    goalDetailsIndex += 1;
            }
        }

  
        // Without the gameplay screen, the fixed fallback position (-2.5, 5, 0) is used.
        if (gameScreen != null)
        {
            vPos = gameScreen.getGoalPosition(goalDetailsIndex);
        }
        return vPos;
    }

    void CollectionAnim(IngredientBlockers type)
    {
        
        Vector3[] CollectionPath = new Vector3[3];
        // The path goes start, start, end, with the end point 0.25 below the start, or 0.05 for
        // popcorn and bread. This gives a small dip before the flight.
        if (type == IngredientBlockers.ePopCorn || type == IngredientBlockers.eBread)
        {
            CollectionPath[0] = gameObject.transform.position;
            CollectionPath[1] = gameObject.transform.position;
            CollectionPath[2] = gameObject.transform.position;
            CollectionPath[2].y += -0.1f;
            CollectionPath[2].y += 0.05f;
        }
        else
        {
            CollectionPath[0] = gameObject.transform.position;
            CollectionPath[1] = gameObject.transform.position;
            CollectionPath[2] = gameObject.transform.position;
            CollectionPath[2].y += -0.5f;
            CollectionPath[2].y += 0.25f;
        }

        animateImageAlpha();
        m_partSystem.Play();
        // SetRelative adds 0.3 to the current scale instead of tweening to 0.3.
        m_cellSpinModel.gameObject.transform.DOScale(Vector3.one * 0.3f, 0.2f).SetEase(Ease.Linear).SetRelative() ;
        // The 0.4 s dip finishes before the 0.5 s background fade-in, and pulledOut kills that
        // fade.
        transform.DOPath(CollectionPath, 0.4f, PathType.CatmullRom).OnComplete(pulledOut).SetEase(Ease.Linear);
    }

    void pulledOut()
    {
        m_partSystem.Stop();
        // Kills the fade-ins still running so the near-instant fade-out below is not overridden.
        yellowBackground.DOKill();

        redBackground.DOKill();
       
        yellowBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        redBackground.DOFade(0, 0.01f).OnComplete(animateAlphaComplete);
        Vector3[] itempath = new Vector3[3];

        itempath[0] = gameObject.transform.position;
        itempath[2] = destinationPosition();

        // The control point starts at the midpoint between the start and the goal slot, then is
        // pushed sideways so the Catmull-Rom path bows.
        itempath[1] = (itempath[0] + itempath[2]) / 2;

        float currXPos = itempath[1].x;

        float orthoSize = 2f * Camera.main.orthographicSize;
        float cameraWidth = orthoSize * Camera.main.aspect;

        // Random.Range with int bounds returns 0 or 1, so the offset is −0.7 or +0.7 with equal
        // odds.
        float xOffset = Random.Range(0, 2) != 0 ? -0.7f : +0.7f;
        // If the bowed point would come within 0.5 of the screen edge, the offset flips to the
        // other side. For example, orthographicSize 5 and aspect 0.5625 give a width of 5.625 and
        // a half-width of 2.8125. A midpoint x of 2.5 plus 0.7 is 3.2, and 3.2 plus 0.5 is 3.7,
        // which exceeds 2.8125, so x becomes 1.8. The flipped side is not checked again.
        if(Mathf.Abs(currXPos + xOffset) + 0.5f > cameraWidth /2)
        {
            currXPos += (-1 * xOffset);
        }
        else
        {
            currXPos += xOffset;
        }
        itempath[1].x = currXPos;
        // Starts after a 0.4 s delay and takes 0.8 s with InCirc easing, so the object speeds up
        // into the goal slot before moveCompleted runs.
        transform.DOPath(itempath, 0.8f, PathType.CatmullRom).OnComplete(moveCompleted).SetEase(Ease.InCirc).SetDelay(0.4f);
    }

    /// <summary>
    /// Plays the stretch loop and moves to pos over 0.5 s with an overshoot. callback(true) runs
    /// before the object is hidden and freed.
    /// </summary>
    public void startOtherAnimation(Vector3 pos, IngredientBlockers type, System.Action<bool> callback)
    {
        UpdateData(type, true);
        m_isInUse = true;
        transform.DOMove(pos, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            callback(true);
            gameObject.transform.localScale = Vector3.zero;
            m_isInUse = false;
        });

    }

    /// <summary>
    /// Tweens only the Y coordinate to pos, keeping x and z, then hides the object and frees it.
    /// </summary>
    public void StartAnimation(float pos, IngredientBlockers type)
    {

        UpdateData(type);
        m_isInUse = true;
        transform.DOMoveY(pos, 0.5f).SetEase(Ease.Unset).OnComplete(() =>
        {
            gameObject.transform.localScale = Vector3.zero;
            m_isInUse = false;
        });

    }

    public void UpdateData(IngredientBlockers type, bool isStrech = false)
    {
        m_cellSpinModel.gameObject.transform.DOKill();
        // Unlike startAnimation, the spin model is reset to full scale here, because these paths
        // apply no later scale tween.
        m_cellSpinModel.transform.localScale = Vector3.one;

        gameObject.SetActive(true);
        var first = yellowBackground.color;
        first.a = 0;
        yellowBackground.color = first;
        var second = redBackground.color;
        second.a = 0;
        redBackground.color = second;
        SkeletonDataAsset skeldata = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(type);
        m_blockerId = type;
        m_cellSpinModel.setSkeletonAsset(skeldata);
      
        if(isStrech)
        {
            m_cellSpinModel.playAnimationNoRandom("stretch", true, null, 0.5f);
        }
        else
        {
            m_cellSpinModel.playAnimationNoRandom(getCollectionAnimationNameForBlocker(), true, null, 0.5f);
        }

        m_cellSpinModel.GetComponent<Renderer>().sortingOrder = 40;
    }
}
