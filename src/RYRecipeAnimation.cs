/*
 * Drives a recipe vessel's Spine skeleton. AssignRecipeProperties loads the skeleton for a recipe
 * type, caches its animation and skin names, and resets the overlay and finish effect; it must run
 * before skins or animations change, because those calls check the cached lists.
 * PlayRecipeAnimation resolves a name from goal progress, recipe data or the shared naming
 * convention, plays it only if the skeleton has it, and routes completion to a stored callback.
 * ResetRecipeObject drops the vessel into place with iTween, whose start and completion messages
 * trigger the jump animation and, for collectors, a recurring bubble burst. DOTween handles later
 * moves, scaling and the finish-effect spin.
 */
using Almevia;

using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Almevia.SpineController;
using UnityEngine;

public class RYRecipeAnimation : RYSpineAnimationModel
{
    /// <summary>
    /// Skeleton data chosen by recipe type in AssignRecipeProperties and also assigned to the base
    /// AnimationModel.
    /// </summary>
    SkeletonDataAsset mRecipeAsset = null;
    public RecipeType mRecipeType;
    public string mRecipeName;
    public ParticleSystem mSmoke;
    public GameObject mBubble;
  
    public GameObject mFinishEffect;

    [SerializeField]
    public SpriteRenderer mOverlay;

    [SerializeField]
    public Renderer mRenderer;

    /// <summary>
    /// Gates the startShowingBubbles loop; setting it false ends the loop after its current 1.5 s
    /// wait.
    /// </summary>
    private bool isBubbleEnable = false;

    [SerializeField]
    private ParticleSystem mBubblePartical;

    [SerializeField]
    private ParticleSystem mBubbleExploPartical;

    /// <summary>
    /// Recipe data key for the lookups in GetAnimNameWithoutConvention and OnVesselPlaced; the
    /// goal-specific path takes its ID as a parameter instead.
    /// </summary>
    public int mCurrentRecipeId = 0;

    /// <summary>
    /// Points on an ellipse around the origin, appended by GenerateEllipseCoordinate on each
    /// ResetRecipeObject run.
    /// </summary>
    List<UnityEngine.Vector3> mEllipsePositions = new List<UnityEngine.Vector3>();

    /// <summary>
    /// Completion handler from the latest PlayRecipeAnimation call; each call replaces it,
    /// including with null.
    /// </summary>
    System.Action<bool> mCallback = null;

    /// <summary>
    /// RGB of the smoke tint; changeSmokeAlpha supplies the alpha separately.
    /// </summary>
    UnityEngine.Vector3 mSmokeColorValue = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);

    /// <summary>
    /// Names cached from the current skeleton so play and skin requests can be checked before they
    /// reach Spine.
    /// </summary>
    List<string> mAnimations = new List<string>();

    List<string> mSkins = new List<string>();

    /// <summary>
    /// Binds this vessel to a recipe type and ID and shows it. AnimationModel is cleared, set to
    /// the asset for the type, and ReInitialize runs before the animation and skin names are read
    /// and cached.
    /// </summary>
    public void AssignRecipeProperties(RecipeType inVesselType, int inID)
    {
        // A fully transparent overlay keeps a previous tint from carrying over to the new recipe.
        mOverlay.color = new Color(0, 0, 0, 0);
        mFinishEffect.SetActive(false);
        // Relative -360 with endless loops gives a continuous spin. Each call replaces the looping
        // tween on the same transform.
        mFinishEffect.transform.DOKill();
        var tween =  mFinishEffect.transform.DORotate(new Vector3(0, 0, -360), 3f,RotateMode.Fast);
        tween.SetRelative().SetLoops(-1);
        
        // The finish effect sits one unit above the vessel's origin and stays hidden until
        // something activates it.
        mFinishEffect.transform.localPosition = new Vector3(0,1,0);
        AnimationModel = null;
        mRecipeAsset = RYSpineAnimationController.SharedInstance().GetRecipeSpineAnimationAsset(inVesselType);
        AnimationModel = mRecipeAsset;
        ReInitialize();
        if (GetAnimationNames() == null)
            Debug.Log("ASSET IS INVALID " + inVesselType.ToString());
        string[] lAssetInfo = new string[GetAnimationNames().Length];
        string[] lSkinsInfo = new string[GetSkinNames().Length];
        lAssetInfo = GetAnimationNames();
        lSkinsInfo = GetSkinNames();
        // These lists are cleared first, so calling this again for another vessel keeps only the
        // current skeleton's names.
        mAnimations.Clear();
        mSkins.Clear();
        for (int lIndExt = 0; lIndExt < lAssetInfo.Length; lIndExt++)
        {
            mAnimations.Add(lAssetInfo[lIndExt]);
        }
        for (int lIndExt = 0; lIndExt < lSkinsInfo.Length; lIndExt++)
        {
            mSkins.Add(lSkinsInfo[lIndExt]);
        }

       mRecipeType = inVesselType;
       mCurrentRecipeId = inID;

       //sorting order of the recipe is 0
       mRenderer.sortingOrder = 0;
       // Sorting order 0 places the vessel below RYRecipeGoalCompleteAnimation, which uses 40,
       // when both share a sorting layer.
       gameObject.SetActive(true);
    }

    /// <summary>
    /// Applies a skin by name, falling back to "default" when the current skeleton lacks it. A null
    /// or empty name, or no loaded model, leaves the skin unchanged. It depends on mSkins, which
    /// AssignRecipeProperties fills.
    /// </summary>
    public void ChangeRecipeSkin(string inSkin)
    {
        if (AnimationModel != null && !string.IsNullOrEmpty(inSkin))
        {
            string lSkin = inSkin;
            if (mSkins.Contains(lSkin))
            {
                ChangeSkin(lSkin);
            }
            else
            {
                ChangeSkin("default");
            }
        }
    }
    
    /// <summary>
    /// Looks up the animation name stored in recipe data for the current recipe and state. Any
    /// state outside the four handled ones, or missing data, yields null, which PlayRecipeAnimation
    /// treats as a cue to use the conventional name.
    /// </summary>
    string GetAnimNameWithoutConvention(RecipeAnimationStatus inAnimState)
    {
        System.Object lDropRecipeAnimID = null;
        switch(inAnimState)
        {
            case RecipeAnimationStatus.eRecipeIdle:
                lDropRecipeAnimID = RYRecipeDetailManager.SharedInstance ().GetRecipeDataFromParam (mCurrentRecipeId, RecipeParam.eRecipeIdleAnimName);
            break;
            case RecipeAnimationStatus.eRecipeFinish:
                lDropRecipeAnimID = RYRecipeDetailManager.SharedInstance ().GetRecipeDataFromParam (mCurrentRecipeId, RecipeParam.eRecipeFinishAnimName);
            break;
            case RecipeAnimationStatus.eRecipeDrop:
                lDropRecipeAnimID = RYRecipeDetailManager.SharedInstance ().GetRecipeDataFromParam (mCurrentRecipeId, RecipeParam.eRecipeDropAnimName);
            break;
            case RecipeAnimationStatus.eRecipeServed:
                lDropRecipeAnimID = RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeId, RecipeParam.eRecipeServedAnimName);
            break;
        }

        if(lDropRecipeAnimID != null)
        {
            return lDropRecipeAnimID.ToString();
        }
        return null;
    }

    /// <summary>
    /// Builds a numbered idle_0N or drop_0N name, or the goal finish name, from goal progress.
    /// Percentage goals map percent done onto idleCount-1 steps: with 5 idle animations at 60%,
    /// floor(0.6*4)=2, giving idle_03 and drop_02. Other goals cycle through inTotalAnimationSteps
    /// by collected count.
    /// </summary>
    string GetGoalSpecificRecipeAnimationNames(int currentRecipeID, RecipeAnimationStatus inAnimState , string Location, int inTotalCollected, int inTotalAnimationSteps)
    {
        System.Object animationNameFormat = null;
        float percentageCompleted = 0.0f;
        int numberOfAnimationsVisibleForRecipeLocal = 0;
        int idleAnimationCount = 0;
        int dropAnimationCount = 0;
        string numberOfAnimationServed = string.Empty;
        bool isPercentageBasedGoal = !RYGamePlayer.SharedInstance().IsNonPercentageSpecificRecipe(mRecipeType);
        // If a count lookup or conversion throws, both counts stay 0.
        try
        {
            idleAnimationCount = Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(currentRecipeID, RecipeParam.eRecipeIdleAnimationCount));
            dropAnimationCount = Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(currentRecipeID, RecipeParam.eRecipeDropAnimationCount));
        }
        catch
        {
        }

        if (inAnimState == RecipeAnimationStatus.eRecipeDrop)
        {
            if (isPercentageBasedGoal)
            {
                percentageCompleted = RYGamePlayer.SharedInstance().percentageOfGoalCompletedForItemType(false, mRecipeType); 
                numberOfAnimationsVisibleForRecipeLocal = Mathf.FloorToInt(((percentageCompleted / 100.0f) * (idleAnimationCount - 1)));
                float percentageCompletedInSession = RYGamePlayer.SharedInstance().percentageOfGoalCompletedForItemType(true, mRecipeType);
                int numberOfAnimationsVisibleForRecipeInSessionLocal = Mathf.FloorToInt(((percentageCompletedInSession / 100.0f) * (idleAnimationCount - 1)));

                // The step counts from the two progress queries (flag false and flag true) are
                // compared; if they match, no drop plays and the state becomes idle.
                if(numberOfAnimationsVisibleForRecipeInSessionLocal == numberOfAnimationsVisibleForRecipeLocal)
                {
                    inAnimState = RecipeAnimationStatus.eRecipeIdle;
                }
            }
            else if(inTotalCollected != 0)
            {
                // For non-percentage goals every inTotalAnimationSteps-th item is a serve: with 3
                // steps, 6 collected gives 0 and becomes served, while 7 gives 1 and stays a drop.
                // With zero collected this block is skipped and the drop later becomes drop_00.
                // inTotalAnimationSteps must be nonzero or the modulo throws.
                int moduloForServingState = inTotalCollected % inTotalAnimationSteps;
                if (moduloForServingState == 0)
                {
                    inAnimState = RecipeAnimationStatus.eRecipeServed;
                }
                else
                {
                    inAnimState = RecipeAnimationStatus.eRecipeDrop;
                }
            }
        }

        if(inAnimState == RecipeAnimationStatus.eRecipeServed)
        {
            // A serve needs a goal finish name in recipe data; a null or empty one turns the
            // request into idle.
            var lGoalRecipeFinishAnimName = RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(currentRecipeID, RecipeParam.eGoalRecipeFinishAnimName);
            if(lGoalRecipeFinishAnimName != null)
            {
                numberOfAnimationServed = lGoalRecipeFinishAnimName.ToString();
                if(string.IsNullOrEmpty(numberOfAnimationServed))
                {
					inAnimState = RecipeAnimationStatus.eRecipeIdle;
                }
            }
            else
            {
                inAnimState = RecipeAnimationStatus.eRecipeIdle;
            }
        }

        switch (inAnimState)
        {
            case RecipeAnimationStatus.eRecipeIdle:
            case RecipeAnimationStatus.eRecipeFinish:
                animationNameFormat = "idle_0{0}";
                if(isPercentageBasedGoal)
                {
                    percentageCompleted = RYGamePlayer.SharedInstance().percentageOfGoalCompletedForItemType(false, mRecipeType);
                    numberOfAnimationsVisibleForRecipeLocal = Mathf.FloorToInt(((percentageCompleted / 100.0f) * (idleAnimationCount - 1)));
                    // Idle names are one-based: at step 2 the name is idle_03, while the drop at
                    // the same progress is drop_02.
                    numberOfAnimationsVisibleForRecipeLocal = numberOfAnimationsVisibleForRecipeLocal + 1;
                    animationNameFormat = string.Format(animationNameFormat.ToString(), numberOfAnimationsVisibleForRecipeLocal);
                }
                else
                {
                    // For example, 7 collected with 3 steps gives idle_02, and 6 collected gives
                    // idle_01.
                    animationNameFormat = string.Format(animationNameFormat.ToString(), ((inTotalCollected % inTotalAnimationSteps ) + 1));
                }
                break;
            case RecipeAnimationStatus.eRecipeDrop:
                animationNameFormat = "drop_0{0}";
                if (isPercentageBasedGoal)
                {
                    percentageCompleted = RYGamePlayer.SharedInstance().percentageOfGoalCompletedForItemType(false, mRecipeType);
                    numberOfAnimationsVisibleForRecipeLocal = Mathf.FloorToInt(((percentageCompleted / 100.0f) * (idleAnimationCount - 1)));
                    animationNameFormat = string.Format(animationNameFormat.ToString(), numberOfAnimationsVisibleForRecipeLocal);
                }
                else
                {
                    // Drop names are zero-based, one below the idle name for the same count: 7
                    // collected with 3 steps gives drop_01.
                    animationNameFormat = string.Format(animationNameFormat.ToString(), inTotalCollected % inTotalAnimationSteps);
                }

                break;
            case RecipeAnimationStatus.eRecipeServed:
                animationNameFormat = numberOfAnimationServed;
                break;
         }

        if (animationNameFormat != null)
        {
            return animationNameFormat.ToString();
        }
        return null;
    }

    /// <summary>
    /// Chooses a name source by recipe kind: goal-specific, basket, or otherwise recipe data. It
    /// plays the name only if the cached skeleton names contain it, and otherwise retries with the
    /// controller's conventional name for the state. If neither exists, nothing plays and the
    /// stored callback is not called. AssignRecipeProperties must run first.
    /// </summary>
    public void PlayRecipeAnimation(int currentRecipeID, string Location, RecipeAnimationStatus inAnimState, int inTotalCollected , int inTotalStepCount ,bool inLoop = false, float inTimeScale = 1.0f, System.Action<bool> inCallback = null, bool shouldSetUpPose = true)
    {

        if (AnimationModel != null)
        {
            // The handler is stored before any name resolves, so it is replaced even when nothing
            // ends up playing.
            mCallback = inCallback;
            string animationState = null; 
            if(RYGamePlayer.SharedInstance().IsGoalSpecificRecipe(mRecipeType))
            {

                animationState = GetGoalSpecificRecipeAnimationNames(currentRecipeID, inAnimState, Location, inTotalCollected, inTotalStepCount);
            }
            else if (mRecipeType == RecipeType.eBasket)
            {
                animationState = RYSpineAnimationController.SharedInstance().GetRecipeAnimationName(inAnimState);
            }
            else
            {
                animationState = GetAnimNameWithoutConvention(inAnimState);
            }
            
            if (!string.IsNullOrEmpty(animationState))
            {
                if(mAnimations.Contains(animationState))
                {
                    //convention didnt work try with named string
                    PlayAnimation(animationState, OnLoopCycleComplete, inLoop, inTimeScale, shouldSetUpPose);
                }
                else
                {
                    //Play using convention
                    animationState = RYSpineAnimationController.SharedInstance().GetRecipeAnimationName(inAnimState);
                    if (mAnimations.Contains(animationState))
                    {
                        PlayAnimation(animationState, OnLoopCycleComplete, inLoop, inTimeScale, shouldSetUpPose);
                    }
                }
            }
            else
            {      
                //Play using convention
                animationState = RYSpineAnimationController.SharedInstance().GetRecipeAnimationName(inAnimState);
                if (mAnimations.Contains(animationState))
                {
                    PlayAnimation(animationState, OnLoopCycleComplete, inLoop, inTimeScale, shouldSetUpPose);
                }
            }
        }
    }

    /// <summary>
    /// Coroutine that drops the vessel into its resting spot. It first polls every 0.01 s until no
    /// iTween runs on this object, so the new MoveTo starts only after earlier ones finish.
    /// </summary>
    public IEnumerator ResetRecipeObject(bool isIntroCutScene, bool isCutSceneSecond)
    {
        WaitForSeconds lWaitObject = new WaitForSeconds(0.01f);
        GenerateEllipseCoordinate();

        while (iTween.Count(this.gameObject) > 0)
        {
            yield return lWaitObject;
        }
        if (mRecipeType == RecipeType.eBasket)
        {
            // A basket hides its shadow while falling and gets it back near the end of the move.
            ChangeSkin("no_shadow");
        }
        UnityEngine.Vector3 lMovement = UnityEngine.Vector3.zero;
        float lMoveTime = 0.0f;


        // In the first intro shot the vessel is placed at y 4 at 0.7 scale and moved to y 0.1 with
        // zero duration, so it appears in place at once.
        if (isIntroCutScene && !isCutSceneSecond)
        {
          
            transform.position = new Vector3(0f, 4f, 0f);
            lMovement = new UnityEngine.Vector3(0, 0.1f, 0);
            transform.localScale = new UnityEngine.Vector3(0.7f, 0.7f, 0.7f);
            lMoveTime = 0.0f;
        }
        else
        {
            // Otherwise the vessel starts at y 8 and bounces down to y 2 over 1.3 s.
            transform.position = new Vector3(0f, 8f, 0f);
            if(!RYUtilities.IsDeviceIPhoneX())
            {
                lMovement = new UnityEngine.Vector3(0, 2, 0);
            }
            else
            {
                lMovement = new UnityEngine.Vector3(0, 2, 0);
            }
            transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
            lMoveTime = 1.3f;
        }

        // iTween calls OnRecipeAnimationStart and OnVesselPlaced by name on this game object, so
        // renaming those methods breaks the link without a compile error.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", lMovement, "time", lMoveTime ,"easetype" , iTween.EaseType.easeOutBounce,  "onstart", "OnRecipeAnimationStart", "oncomplete", "OnVesselPlaced", "oncompletetarget" , gameObject));
       
        
        if(lMoveTime > 0.0f)
        {
            // This restores the basket shadow 0.3 s before the 1.3 s bounce ends, at 1.0 s; with
            // zero move time the shadow returns at once.
            yield return new WaitForSeconds(lMoveTime - 0.3f);
        }
        
        if (mRecipeType == RecipeType.eBasket)
        {
            ChangeSkin("shadow");
        }
      
    }

    /// <summary>
    /// Kills tweens on the transform, then tweens to the same y 2 spot and full scale used by the
    /// non-intro drop, with the given ease and duration.
    /// </summary>
    public void MoveRecipeAfterCutScene(Ease inType, float inTim)
    {
        transform.DOKill();
        UnityEngine.Vector3 lMovement = new UnityEngine.Vector3(0, 2, 0); 

        transform.DOMove(lMovement, inTim).SetEase(inType);
        transform.DOScale(UnityEngine.Vector3.one, inTim).SetEase(inType);
    }


    /// <summary>
    /// DOKill first stops any earlier move or scale tween. After delayTime, the vessel drifts to y
    /// -0.34 and shrinks to 0.83 scale over 8 s.
    /// </summary>
    public void StartParallaxEffect(float delayTime)
    {
        transform.DOKill();

        transform.DOMove(new Vector3(0,-.34f,0), 8f).SetEase(Ease.InOutCubic).SetDelay(delayTime);
        transform.DOScale(new Vector3(.83f,.83f,.83f), 8f).SetEase(Ease.InOutCubic).SetDelay(delayTime);
    }

    public void setBubbleEnable(bool isShow)
    {
        isBubbleEnable = isShow;
    }

    /// <summary>
    /// iTween completion message. The type comes from recipe data for mCurrentRecipeId rather than
    /// from mRecipeType. Collectors start the bubble loop, which is started by string name, so its
    /// method must keep that name.
    /// </summary>
    void OnVesselPlaced()
    {
        int lTypeInt = Convert.ToInt16 (RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeId, RecipeParam.eRecipeType));
        RecipeType lRecipeType = (RecipeType)lTypeInt;
        if(lRecipeType == RecipeType.eCollector)
        {
            //show bubbles
            setBubbleEnable(true);
            StartCoroutine("startShowingBubbles");
        }
    }

    void OnRecipeAnimationStart()
    {
        // The coroutine is started by name, so its method must keep that name.
        StartCoroutine("DelayedCallToJumpAnimation");
    }

    IEnumerator DelayedCallToJumpAnimation()
    {
        // Waits on the shared RYConstants yield object, then asks the scene's environment system
        // to play its item animation if both the scene manager and the system exist.
        yield return RYConstants.kPointFourSeconds;
        if(RYGameSceneManager.SharedInstance() != null && 
            RYGameSceneManager.SharedInstance().mEnvtSystem != null)
        RYGameSceneManager.SharedInstance ().mEnvtSystem.PlayItemAnimation();
    }

    private void showSmoke(bool isShow)
    {
        mSmoke.gameObject.SetActive(isShow);
    }

    public void changeSmokeAlpha(float newAlphaValue)
    {
        // Alpha is taken on a 0–255 scale and divided down, so 128 gives about 0.50.
        mSmoke.startColor = new UnityEngine.Color(mSmokeColorValue.x, mSmokeColorValue.y, mSmokeColorValue.z, newAlphaValue / 255.0f);
    }

    public void SetSmokeEnable(bool isVisible)
    {
        mSmoke.gameObject.SetActive(isVisible);
    }

    /// <summary>
    /// Reports true to the stored callback whatever status the base model passes.
    /// </summary>
    void OnLoopCycleComplete(bool inStatus)
    {
        if (mCallback != null)
            mCallback(true);
    }

   

    IEnumerator startShowingBubbles()
    {
        WaitForSeconds lWaitObject = new WaitForSeconds(1.5f);
        // The flag is checked again after each wait, so disabling it during the 1.5 s pause skips
        // the next burst. Each burst moves the bubble to a random local spot (x -0.5 to 0.6, y 1.0
        // to 1.3) and plays both particle systems.
        while(isBubbleEnable)
        {
            yield return lWaitObject;
            if (isBubbleEnable)
            {
                mBubble.transform.localPosition = new UnityEngine.Vector3(UnityEngine.Random.Range(-0.5f, 0.6f), UnityEngine.Random.Range(1.0f, 1.3f), 0);
                mBubblePartical.Play();
                mBubbleExploPartical.Play();
            }
        }
        yield return null;
    }

    /// <summary>
    /// Samples x = 0.5 sin a and y = -0.25 cos a in steps of 0.1π from 0 up to 2π. This gives an
    /// ellipse twice as wide as tall, centered at the origin; a = 0 gives (0, -0.25).
    /// </summary>
    void GenerateEllipseCoordinate()
    {
        float lSin = 0.1f * Mathf.PI;
        float lCenterX = 0.0f;
        float lCenterY = 0.0f;
        float lRadiusX = 0.25f / 0.5f;
        
        for (float lAngle = 0; lAngle < 2 * Math.PI; lAngle += lSin)
        {
            float lSinAngle = (float)(lCenterX + lRadiusX * Math.Sin(lAngle));
            float lCosAngle = (float)(lCenterY - 0.5f * lRadiusX * Math.Cos(lAngle));
                        
            mEllipsePositions.Add(new UnityEngine.Vector3(lSinAngle, lCosAngle, 0));
        }
    }

    /// <summary>
    /// Pass-throughs to the base model's ChangeColor and ChangeTimeScale.
    /// </summary>
    public void UpdateColor(Color inColor)
    {
        ChangeColor(inColor);
    }
    
    public void UpdateTimeScale(float inTime)
    {
        ChangeTimeScale(inTime);
    }
}
