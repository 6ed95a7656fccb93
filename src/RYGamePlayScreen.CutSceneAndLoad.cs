using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Almevia;
using Almevia.SpineController;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;

public partial class RYGamePlayScreen : RYUserInterface
{
    /// <summary>
    /// i indexes the goal list and index indexes the UI slot arrays. When the count hasn't changed
    /// since the last call, nothing is redrawn or animated. A null list throws.
    /// </summary>
    void SetObjGoals(List<GoalDetail> objectives , int i , int index , Sprite mySprite)
    {
        if (objectives != null)
        {
            if (prevCountValue[index] != objectives[i].COUNT)
            {             
                textObjective_Count[index].text = objectives[i].COUNT.ToString();
                GameObject completeObj = null;
                bool isComplete = false;
                IngredientsType subGoalType = IngredientsType.eNone;   
                // Only ingredient goals carry a subtype for the HUD effect. Every other goal type
                // passes eNone.
                if (objectives[i].GOAL_TYPE == (int)GoalType.eIngredient)
                {
                   subGoalType = (IngredientsType)objectives[i].SubType;
                }
                
                // A count of zero marks the goal complete. The count text is hidden, and the
                // completion image is handed to the punch animation.
                if (objectives[i].COUNT == 0)
                {
                    completeObj = CompleateImg[index].gameObject;
                    isComplete = true;
                    textObjective_Count[index].gameObject.SetActive(false);
                }
                else
                {                    
                    textObjective_Count[index].gameObject.SetActive(true);
                    objGoals[index].gameObject.SetActive(true);
                    objGoalsBase[index].gameObject.SetActive(true);
                    BaseGoals[index].gameObject.SetActive(true);
                    objGoals[index].sprite = mySprite;
                }

                // The cache is updated before the animations, so an identical count on the next
                // call is skipped.
                prevCountValue[index] = objectives[i].COUNT;
                if (transform.gameObject.activeSelf)
                {
                    RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;
                    // The flying HUD effect plays only when grid play has started, no splash or
                    // hint covers the screen, and the left panel is fully visible. The punch
                    // animation plays whenever the screen object is active.
                    if (gridManager != null && gridManager.GRID_PLAY_STARTED)
                    {
                        if (!mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf)
                        {
                            if (m_leftPanel.activeSelf && mLeftPanel.alpha == 1)
                            {
                                if (RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism != null)
                                {
                                    RYHudEffect hudEffect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect();
                                    if (hudEffect != null)
                                    {
                                        hudEffect.startAnimation(objGoals[index].transform.gameObject.transform.position, subGoalType, isComplete);
                                    }
                                }
                            }
                        }
                    }
                    StartCoroutine(PlayGoalPunchAnimation(objGoals[index].transform.gameObject, completeObj));
                }
            }
        }
        else
        {
            throw new ArgumentException("objectives NULL");
        }
    }

#if REPEAT_OF_RYGAMEPLAYSCREEN_CHEF_UPGRADE_AND_TV
    public IEnumerator animateBoosters()
    {
        Vector3 startPos = boosterObj1.transform.localPosition;
        // endPos is a copy of startPos, so both boosters are set to and tweened toward the same
        // position. The second one starts 0.2 s after the first.
        Vector3 endPos = new Vector3(startPos.x, startPos.y, startPos.z);

        boosterObj1.transform.localPosition = endPos;
        boosterObj2.transform.localPosition = endPos;

        boosterObj1.transform.DOLocalMove(startPos, 0.3f);
        yield return new WaitForSeconds(0.2f);
        boosterObj2.transform.DOLocalMove(startPos, 0.3f);
    }
#endif

    IEnumerator resetWhitePanelPos(GameObject obj)
    {
        yield return new WaitForSeconds(0.3f);


        // The position is read after the 0.3 s wait, so the 20-unit rise starts from wherever the
        // object sits at that moment.
        Vector3 startPos = obj.transform.localPosition;
        Vector3 endPos = new Vector3(startPos.x,
                                        startPos.y+20f,
                                        startPos.z);

        obj.transform.DOLocalMove(endPos, 0.2f);
    }

    void displayProgress()
    {
        // The displayed value only climbs toward the real progress and never drops below it. The
        // result is rounded to a whole number and capped at 100. For example, 40 shown with 100
        // real, at deltaTime 0.016 and speed 1, gives Lerp of about 40.96, which rounds to 41.
        if (mCurrentDisplayedPercentage <= mCurrentAssetBundleProgress)
        {
            mCurrentDisplayedPercentage = Mathf.CeilToInt(Mathf.Lerp(mCurrentDisplayedPercentage, mCurrentAssetBundleProgress, Time.deltaTime * mDisplayProgressSpeed));
            if (mCurrentDisplayedPercentage > 100)
                mCurrentDisplayedPercentage = 100;
        }

        if (mLoadindTextAnimation != null)
        {
            for (int i = 0; i < mLoadindTextAnimation.Length; i++)
            {
                // This repeats the array null check from the outer if, so it never changes the
                // result.
                if (mLoadindTextAnimation != null)
                    mLoadindTextAnimation[i].UpdateLoadingText(mCurrentDisplayedPercentage);

            }
        }
    }

    public void Update()
    {
        displayProgress();
        
        // The pause flag follows the pause background's scale: zero scale means the pause view is
        // hidden.
        if(m_pauseBg.transform.localScale == Vector3.zero)
        {
            RYGamePlayer.SharedInstance().PAUSE_ON_VIEW = false;
        }
        else
        {
            RYGamePlayer.SharedInstance().PAUSE_ON_VIEW = true;
        }

        updateInGameBoostersDisplay();
    }

    private void updateInGameBoostersDisplay()
    {
        for (int i = 0; i < currentInGameBoosterUI.Count; i++)
        {
            currentInGameBoosterUI[i].updateInGameBoostersDisplay();
        }
    }
    
    void displayNoNetworkDialogueForAssetDownload()
    {
        Debug.Log("Display No Network Dialog");

        Dictionary<string, object> data = new Dictionary<string, object>();
        data["alert_type"] = SimpleAlertTypes.eNoNetwork;
        data["title"] = "asset_download_title";
        data["should_enable_closebtn"] = false;
        data["desc"] = "asset_download_desc";

        if (RYUserInterfaceManager.SharedInstance() != null)
            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(data);
    }

    List<IngredientBlockers> GetBlockerInLevelAssetBundle()
    {
        List<IngredientBlockers> blockerToDownload = new List<IngredientBlockers>();
        List<IngredientBlockers> blockersInLavel = RYGridConfigManger.Instance().GetBlockersWhichAreAppearInThisLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

        for (int i = 0; i < blockersInLavel.Count; i++)
        {
            if (RYAssetBundleManager.SharedInstance().IsBlockerFromBundle(blockersInLavel[i]))
            {
                if (!blockerToDownload.Contains(blockersInLavel[i]))
                    blockerToDownload.Add(blockersInLavel[i]);
            }
        }

        return blockerToDownload;
    }

    void downloadRecipeAssets()
    {
        // Counters restart at zero because this also runs again after the no-network dialogue
        // closes.
        mCurrentAssetBundleProgress = 0;
        mLoadProgress = 0;
       
        List<int> recipesIDs = RYGamePlayer.SharedInstance().GetAllRecipesIDsOfCurrentLevel();
        List<RecipeType> recipeTypesToLoad = new List<RecipeType>();

        if (recipesIDs != null)
        {
            for (int i = 0; i < recipesIDs.Count; i++)
            {
                RecipeType recipeType = (RecipeType)Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(recipesIDs[i] , RecipeParam.eRecipeType));
                if (!recipeTypesToLoad.Contains(recipeType))
                    recipeTypesToLoad.Add(recipeType);
            }
        }

        // add basket bundle also
        recipeTypesToLoad.Add(RecipeType.eBasket);


        // Recipe bundles already in memory are unloaded only when more than 5 are loaded. The ones
        // this level needs are kept.
        if (RYAssetBundleManager.SharedInstance().TotalRecipeBundleLoadedCount() > 5)
        {
            RYAssetBundleManager.SharedInstance().UnloadRecipesAssetBundlesExceptThese(recipeTypesToLoad);
        }


        List<IngredientBlockers> blockersAssets = GetBlockerInLevelAssetBundle();

        mTotalAssetsDownloadedSoFar = 0;
        mTotalAssetsToDownload = recipeTypesToLoad.Count + blockersAssets.Count;

        // The loading percentage is shown only if at least one required bundle is missing locally
        // at its configured version and is marked as a bundle in config. The first such bundle
        // found ends the search.
        bool shouldShowLoadingPercentageTologView = false;

        if (mTotalAssetsToDownload > 0)
        {
            for (int i = 0; i < recipeTypesToLoad.Count; i++)
            {
                RemyAssetBundleType type = (RemyAssetBundleType)Convert.ToInt32(recipeTypesToLoad[i]);
                string path = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(type);
                int version = Convert.ToInt32(RYConfigManager.SharedInstance().GetRecipesBundleDetails(recipeTypesToLoad[i], RecipeBundleDetails.eVersion));

                if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(path, version))
                {
                    if ((System.Boolean)RYConfigManager.SharedInstance().GetRecipesBundleDetails(recipeTypesToLoad[i], RecipeBundleDetails.eBundle))
                    {
                        shouldShowLoadingPercentageTologView = true;
                        break;
                    }
                }
            }


            // Blockers are checked only when no recipe bundle has already turned the percentage
            // display on.
            if (!shouldShowLoadingPercentageTologView)
            {
                for (int i = 0; i < blockersAssets.Count; i++)
                {
                    if (RYAssetBundleManager.SharedInstance().IsBlockerFromBundle(blockersAssets[i]))
                    {
                        RemyAssetBundleType blockerType = RYAssetBundleManager.SharedInstance().GetAssetBundleType(blockersAssets[i]);
                        string path = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RYAssetBundleManager.SharedInstance().GetAssetBundleType(blockersAssets[i]));
                        int version = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(blockersAssets[i], RecipeBundleDetails.eVersion));

                        if (!RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(path, version))
                        {
                            if ((bool)RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(blockersAssets[i], RecipeBundleDetails.eBundle))
                            {
                                shouldShowLoadingPercentageTologView = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            shouldShowLoadingPercentageTologView = false;
        }

        RYGamePlayer.SharedInstance().SetShowLoadingPrecentage(shouldShowLoadingPercentageTologView);

        // Recipe bundles load first; blocker bundles start only after the recipe callback reports
        // success, so a failure at either stage shows the no-network dialogue and stops before the
        // game or cutscene starts.
        RYAssetBundleManager.SharedInstance().LoadAllRequiredRecipeTypeBundles(recipeTypesToLoad
            , (bool val) =>
            {
                if (val)
                {
                    RYAssetBundleManager.SharedInstance().LoadAllRequiredIngredientBlockerBundles(blockersAssets, (bool val1) => {

                        if(!val1)
                        {
                            displayNoNetworkDialogueForAssetDownload();
                            return;
                        }

                        // A retry from the try-again screen skips the cutscene and goes straight
                        // to LoadLevelAssets.
                        if (cutSceneType != CutSceneType.eNone && !isFromTryAgain)
                        {
                            setMovesPanleVisibility(false);
                            m_scrollView.gameObject.GetComponent<CanvasGroup>().alpha = 0;

                            isCutSceneBeforePlay = true;
                            RYAnalyticsEventManager.SharedInstance().CutSceneEvent("cutscene_start");
                            // The TV frame is used only for the GingiMan cutscene, and only when
                            // the journal is disabled.
                            m_shouldShowTV = false;
                            if (cutSceneType == CutSceneType.eCutScene_GingiMan)
                            {
                                m_shouldShowTV = !RYConfigManager.SharedInstance().IsJournalEnabled();
                            }

                            prepareCutScene();
                            StartCoroutine(setTvStatusOn());
                            // The return keeps LoadLevelAssets from running here; after a cutscene the
                            // game starts later through ResetCutScenePosCompleate.
                            return;
                        }

                        StartCoroutine(LoadLevelAssets());

                    }, DownloadProgressUpdate);
                }
                else
                {
                    // internet not available
                    displayNoNetworkDialogueForAssetDownload();
                }
            }, DownloadProgressUpdate);
    }


    public override void OnDialogueEntryAnimationCompleted()
    {
        // Removing before adding keeps exactly one subscription when the entry animation runs
        // again, so the cutscene-complete handler never fires twice.
        GameEventManager.Instance.EventCutSceneCompleate -= EventCutSceneCompleate;
        GameEventManager.Instance.EventCutSceneCompleate += EventCutSceneCompleate;
        m_CutSceneTextFx.gameObject.SetActive(false);

        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.mx_ingame, false, 0f, 0.6f);

        base.OnDialogueEntryAnimationCompleted();

        setDefaultGoalsImg();
        cutSceneType = RYGridConfigManger.Instance().getCutSceneType();

        bool isIphoneX = RYUtilities.IsDeviceIPhoneX();

        // With no cutscene, or on a retry, the skip UI and TV frame are hidden here, because
        // prepareCutScene will not run.
        if (cutSceneType == CutSceneType.eNone || isFromTryAgain)
        {
            isCutSceneBeforePlay = false;
            m_FullSkipButtonObj.SetActive(false);
            m_TapToSkipTextParent.SetActive(false);
            deactiveTvElement();
            mHintTemplate.gameObject.SetActive(false);
            m_scrollController.ScrollTo(0, 0f);
            updateInGameBoosterPosition();

            DisplayHintDetails();
        }

        mDisplayProgressSpeed = 1f;

        mCurrentDisplayedPercentage = 0f;

        mAssetDownloadComplete = false;
        // Downloading starts only after the cutscene type and try-again flag are known, since the
        // completion callback branches on both.
        downloadRecipeAssets();
    }

    void DownloadProgressUpdate(RemyAssetBundleType assetType, bool val)
    {
        if (val)
        {
            mTotalAssetsDownloadedSoFar++;
        }
        // Progress is a percentage of finished assets, for example 3 of 4 gives 75. A failed asset
        // (val false) still triggers a recompute but does not raise the count. If
        // mTotalAssetsToDownload were 0 the float division would give NaN, but
        // downloadRecipeAssets always adds the basket bundle, so the total is at least 1.
        mCurrentAssetBundleProgress = (float)mTotalAssetsDownloadedSoFar / (float)mTotalAssetsToDownload * 100;
    }

    void OnConnectedToInternet()
    {
        if (RYGameSceneManager.SharedInstance().mGridManager != null
            && !mAssetDownloadComplete)
        {
            downloadRecipeAssets();
        }
    }

    void OnCloseSimpleDialogue(int inType)
    {
        if (inType == (int)SimpleAlertTypes.eNoNetwork)
        {
            OnConnectedToInternet();
        }
    }

    void prepareCutScene()
    {
        mHintTemplate.gameObject.SetActive(false);
        m_scrollController.ScrollTo(0, 0f);
        updateInGameBoosterPosition();

        mSplashScreen.SetActive(false);

        string str = RYLocalizationManager.SharedInstance().getLocalizedString(m_lvlCmpltAlertScreen.GetCutSceneStringKey(cutSceneType));
        // Each Windows-style line break splits the localized text into one cutscene line, and
        // empty lines are dropped.
        totalCutsceneLines = str.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

        m_SkipText.text = RYLocalizationManager.SharedInstance().getLocalizedString("skip");

        RYEnvtCamController.SharedInstance().setCameraState(RYEnvtCamController.CameraState.eGamePlay, isCutSceneBeforePlay);
        RYGameSceneManager.SharedInstance().mEnvtSystem.StartEnvtSystem();
        RYGameSceneManager.SharedInstance().mEnvtSystem.SetActiveStatusOfItems(false);

        if (cutSceneType == CutSceneType.eCutSceneLvl_1)
        {
            RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateKetchenSetForCutscean(false);
        }

        if (cutSceneType == CutSceneType.eCutScene_GingiMan)
        {
            RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateKetchenSetForGingiManCutscene(true);
        }

        if (cutSceneType == CutSceneType.eCutsceneBunny)
        {
            RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateKetchenSetForGingiManCutscene(true);
        }

        RYGameSceneManager.SharedInstance().mEnvtSystem.AdjustFlame(true);

        RYAssetBundleManager.SharedInstance().UnloadAllComicStripAssetBundles();
        RYGameSceneManager.SharedInstance().mGridManager.StartGrid(isCutSceneBeforePlay);
        RYGameSceneManager.SharedInstance().mGridManager.createGridBackGround(isCutSceneBeforePlay);

        RYGameSceneManager.SharedInstance().mGridManager.ChangeGradientAlpha(0f, 0.1f);

        if (m_shouldShowTV)
        {
            m_TvBorderGradient.gameObject.SetActive(true);
            m_TvImage.SetActive(true);
            m_TvOnOffImage.gameObject.SetActive(true);

            m_TvImage.transform.localScale = Vector3.one;
            m_TvImageLeft.color = new Color(1f, 1f, 1f, 1f);
            m_TvImageRight.color = new Color(1f, 1f, 1f, 1f);
            m_TVImageShine.gameObject.SetActive(true);

            SetDefaultTopSideTvBorder();

            GridColor gridColor = RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            for (int i = 0; i < m_TvBorders.Length; i++)
            {
                m_TvBorders[i].mRect.gameObject.SetActive(true);
                m_TvBorders[i].mImage.color = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(gridColor);
                m_TvBorders[i].mImage.sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(gridColor);
            }

            m_TvMaskParent.SetActive(true);

            m_MaskGridImg[0].gameObject.SetActive(true);
            m_MaskGridImg[0].color = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(gridColor);
            m_MaskGridImg[0].sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(gridColor);

            m_MaskGridImg[1].gameObject.SetActive(true);
            m_MaskGridImg[1].color = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(gridColor);
            m_MaskGridImg[1].sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(gridColor);

            // The extra side borders are shown only on screens at least 0.75 wide per unit of
            // height, which are the wider displays.
            if (Camera.main.aspect >= 0.75f)
            {
                m_TvBorderExtraLeft.color = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(gridColor);
                m_TvBorderExtraLeft.sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(gridColor);

                m_TvBorderExtraRight.color = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(gridColor);
                m_TvBorderExtraRight.sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(gridColor);

                m_TvBorderExtraLeft.gameObject.SetActive(true);
                m_TvBorderExtraRight.gameObject.SetActive(true);
            }
            else
            {
                m_TvBorderExtraLeft.gameObject.SetActive(false);
                m_TvBorderExtraRight.gameObject.SetActive(false);
            }
        }

        // GingiMan creates its recipe later, in ResetCutScenePosCompleate, with both flags false.
        if (cutSceneType != CutSceneType.eCutScene_GingiMan)
        {           
            RYGameSceneManager.SharedInstance().CreateRecipe(isCutSceneBeforePlay, false);
        }
    }

    void deactiveTvElement()
    {
        m_TvBorderGradient.gameObject.SetActive(false);
        m_TvImage.SetActive(false);
        m_TvOnOffImage.gameObject.SetActive(false);

        for (int i = 0; i < m_TvBorders.Length; i++)
        {
            m_TvBorders[i].mRect.gameObject.SetActive(false);
        }

        m_TvMaskParent.SetActive(false);

        m_MaskGridImg[0].gameObject.SetActive(false);
        m_MaskGridImg[1].gameObject.SetActive(false);

        m_TvBorderExtraLeft.gameObject.SetActive(false);
        m_TvBorderExtraRight.gameObject.SetActive(false);
    }

    public void OnClickedFullSkipButton()
    {
        // The first tap only shows "tap to skip", and a second tap while that text is visible
        // skips the cutscene. Skipping calls the completion handler directly with isSkip true, so
        // no end event is logged.
        if (m_TapToSkipTextParent.activeSelf)
        {
            m_TapToSkipTextParent.SetActive(false);
            m_FullSkipButtonObj.SetActive(false);
            
            m_lvlCmpltAlertScreen.StopPlayCutScene();
            EventCutSceneCompleate(true);

            RYAnalyticsEventManager.SharedInstance().CutSceneEvent("cutscene_skip");
        }
        else
        {
            m_TapToSkipText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tap_to_skip");
            m_TapToSkipTextParent.SetActive(true);
            m_TapToSkipText.color = new Color(42f/255f, 206f/255f, 203f/255f);
        }
    }

    IEnumerator setTvStatusOn()
    { 
        // The TV borders move out (top 360, sides 125) within 0.1 s, and the cutscene starts after
        // 0.2 s, once the tweens have finished.
        DOTween.To(SetTopTvBorderPos, 0f, 360f, 0.1f).SetEase(Ease.Linear);
        DOTween.To(SetSideTvBorderPos, 0f, 125f, 0.1f).SetEase(Ease.Linear);
        
        yield return new WaitForSeconds(0.2f);
        playCutScene();
    }

    void playCutScene()
    {
        m_FullSkipButtonObj.SetActive(true);

        if (cutSceneType != CutSceneType.eCutScene_GingiMan )
        {
            RYGameSceneManager.SharedInstance().mRecipeController.StartParallaxEffect(1.3f);
            RYEnvtCamController.SharedInstance().StartParallaxEffect(1.3f, 3f);
        }
        else
        {
            RYEnvtCamController.SharedInstance().StartParallaxEffect(1.3f, 1.8f);
        }

        Color textFxColor = m_CutSceneTextFx.color;
        m_CutSceneTextFx.color = new Color(textFxColor.r, textFxColor.g, textFxColor.b, 0f);

        StartCoroutine(startCutSceneText());
    }

    IEnumerator startCutSceneText()
    {
        yield return new WaitForSeconds(0.8f);
        m_SkipText.gameObject.SetActive(false);
        m_FullSkipBtnSprite.gameObject.SetActive(false);
        m_FullSkipButtonObj.SetActive(true);

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.curtainRaises);

        bool isIphoneX = RYUtilities.IsDeviceIPhoneX();
        if (isIphoneX && cutSceneType != CutSceneType.eCutScene_GingiMan)
        {
           
            m_FullSkipButtonObj.transform.localPosition = new Vector3(-Screen.width/2, Screen.height/2 - 80f, 0f);
        }

        m_FullSkipButtonObj.transform.DOLocalMove(new Vector3(0, Screen.height/2 - 100f, 0), 0.8f, false).SetDelay(0.2f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(0.8f);
        m_SkipText.gameObject.SetActive(true);
        m_FullSkipBtnSprite.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.8f);

        StartCoroutine(TextAnimation());
    }



    void EventCutSceneCompleate(bool isSkip = false)
    {
        // Unsubscribing first means a later completion event cannot run this handler again after a
        // skip.
        GameEventManager.Instance.EventCutSceneCompleate -= EventCutSceneCompleate;
  
        m_TapToSkipTextParent.SetActive(false);
        m_FullSkipButtonObj.SetActive(false);

        if (!isSkip)
        {
            RYAnalyticsEventManager.SharedInstance().CutSceneEvent("cutscene_end");
        }

        StartCoroutine(setTvStatusOff());
    }

    IEnumerator setTvStatusOff() {
        m_FullSkipButtonObj.transform.DOLocalMove(new Vector3(500, Screen.height / 2 - 100f, 0), 0.8f, false).SetDelay(0f);

        // The kitchen set is restored halfway through the skip button's exit, before the curtain
        // sound changes.
        yield return new WaitForSeconds(0.4f);
        curtainClosed();
        yield return new WaitForSeconds(0.2f);

        RYSoundManager.SharedInstance().StopSFX(AudioClips.curtainRaises);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.curtainCloses);

        Color textFxColor = m_CutSceneTextFx.color;
        // Color channels run from 0 to 1, so 255 clamps to full opacity when drawn.
        m_CutSceneTextFx.color = new Color(textFxColor.r, textFxColor.g, textFxColor.b, 255f);

        ResetCutScenePos();
    }


    void curtainClosed()
    {
        RYGameSceneManager.SharedInstance().mEnvtSystem.SetActiveStatusOfItems(true);

        if (cutSceneType == CutSceneType.eCutSceneLvl_1)
        {
            // The level-1 recipe controller is destroyed here, and ResetCutScenePosCompleate
            // builds a new one.
            Destroy(RYGameSceneManager.SharedInstance().mRecipeController.gameObject);
            RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateKetchenSetForCutscean(true);
        }

        if (cutSceneType == CutSceneType.eCutScene_GingiMan)
        {
            RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateKetchenSetForGingiManCutscene(false);
        }

        if (cutSceneType == CutSceneType.eCutsceneBunny)
        {
            RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateKetchenSetForGingiManCutscene(false);
        }

        RYGameSceneManager.SharedInstance().mEnvtSystem.AdjustFlame(false);

        m_lvlCmpltAlertScreen.ResetBob();          
    }

    void SetDefaultTopSideTvBorder()
    {
        for(int i=0; i<m_TvBorders.Length; i++)
        {
            RectTransform rectTransform = m_TvBorders[i].mRect;

            rectTransform.offsetMin = new Vector2(0, 0);
            rectTransform.offsetMax = new Vector2(0, 0);
        }
    }

    void SetSideTvBorderPos(float value)
    {
        // Index 0 of m_TvBorders is the top border, and indexes 1 and 2 are the sides, which move
        // in opposite directions.
        RectTransform rectTransform= m_TvBorders[1].mRect;

        rectTransform.offsetMax = new Vector2(value, 0);
        rectTransform.offsetMin = new Vector2(value, 0);

        rectTransform= m_TvBorders[2].mRect;

        rectTransform.offsetMax = new Vector2(-value, 0);
        rectTransform.offsetMin = new Vector2(-value, 0);
    }

    void SetTopTvBorderPos(float value)
    {
        RectTransform rectTransform = m_TvBorders[0].mRect;

        rectTransform.offsetMax = new Vector2(0, value);
        rectTransform.offsetMin = new Vector2(0, value);
    }

    void ResetCutScenePos()
    {
        float animationTime = 0.4f;
        Ease animationEase = Ease.InOutCubic;

        if (m_shouldShowTV)
        {
            DOTween.To(SetTopTvBorderPos, 0f, 360f, 0.1f).SetEase(animationEase);
            DOTween.To(SetSideTvBorderPos, 0f, 125f, 0.1f).SetEase(animationEase);
            m_TvImage.transform.DOScale(new Vector3(5f, 5f, 5f), animationTime).SetEase(animationEase);
            m_TvImageLeft.DOFade(0, 0.3f).SetEase(animationEase);
            m_TvImageRight.DOFade(0, 0.3f).SetEase(animationEase);

            m_TVImageShine.gameObject.SetActive(false);
            m_TvBorderGradient.gameObject.SetActive(false);
            m_TvMaskParent.SetActive(false);
            m_TvBorderExtraLeft.gameObject.SetActive(false);
            m_TvBorderExtraRight.gameObject.SetActive(false);
        }

        RYGameSceneManager.SharedInstance().mGridManager.ChangeGradientAlpha(1f, animationTime);

        RYEnvtCamController.SharedInstance().ResetCamHintToPlay(animationTime, animationEase);
        // The game-load chain continues from this background tween's callback, so play starts only
        // after the reset animation finishes.
        RYGameSceneManager.SharedInstance().mGridManager.animateBackGround(animationTime, animationEase, ResetCutScenePosCompleate);

        // GingiMan has no recipe controller recipe yet at this point, so there is nothing to
        // reset.
        if (cutSceneType != CutSceneType.eCutScene_GingiMan)
        {
            RYGameSceneManager.SharedInstance().mRecipeController.ResetRecipeAfterCutScene(animationEase, animationTime);
        }
        
        m_CutSceneTextFx.gameObject.SetActive(false);
    }

    void ResetCutScenePosCompleate()
    {
        m_CutSceneTextFx.transform.position = cutSceneTextPrevPos;

        if (cutSceneType == CutSceneType.eCutSceneLvl_1)
        {
            RYGameSceneManager.SharedInstance().CreateRecipe(isCutSceneBeforePlay , true);
        }

        if (cutSceneType == CutSceneType.eCutScene_GingiMan)
        {
            RYGameSceneManager.SharedInstance().CreateRecipe(false, false);
        }

        if (m_shouldShowTV)
        {
            deactiveTvElement();
        }

        LoadGameAfterCutScene();
    }

    void LoadGameAfterCutScene()
    {
        RYUserConfigManager.SharedInstance().SaveUpdatedUserData();
        RYGameSceneManager.SharedInstance().clearPoolObjects();
        RYGameSceneManager.SharedInstance().poolObjects();

        RYGameSceneManager.SharedInstance().StartGame(isCutSceneBeforePlay);
        HidePauseMenu(false);
     
        RYGameSceneManager.SharedInstance().DisplayGoalPanel();
        RYGameSceneManager.SharedInstance().StartPlay();
    }

    IEnumerator LoadGame()
    {
        // A short delay defers the start by at least one frame after the download callback.
        yield return new WaitForSeconds(0.01f);

        LoadChefSpineAsset();
 
        LoadGameAfterCutScene();
    }




    /// <summary>
    /// This will preload chef spine data asset, so that when ui start, this will be avilable in-memory
    /// Note: MAKE SURE NO PREVIOUS SPINE ANIMATION ARE PLAYING, THIS WILL JUMBLED UP AND MIGHT CAUSE BEARING MESH ERROR WHICH GIVE MEMORY LEAK
    /// </summary>
    void LoadChefSpineAsset()
    {
        List<int> chefList = RYGamePlayer.SharedInstance().CurrentChefList;
        if (chefList != null)
        {
            for (int indx = 0; indx < chefList.Count; indx++)
            {
                RYSpineAnimationController.SharedInstance().GetChefSpineAnimationAsset((ChefType)chefList[indx]).GetSkeletonData(false);
            }
        }
    }

    void setDefaultGoalsImg()
    {
        for (int i = 0; i < textObjective_Count.Length; i++)
        {
            textObjective_Count[i].gameObject.SetActive(false);
            objGoals[i].gameObject.SetActive(false);
            objGoalsBase[i].gameObject.SetActive(false);
            BaseGoals[i].gameObject.SetActive(false);
            CompleateImg[i].gameObject.SetActive(false);
            // Resetting the cache to 0 means the first non-zero count always redraws. A first
            // count of 0 is skipped, so those slots stay hidden.
            prevCountValue[i] = 0;
        }
    }

#if UNCALLED_OTHER_GAME_CODE
    IEnumerator PlayUIElementEntry()
    {
        setGoalsVisibility(true);

        yield return new WaitForSeconds(0.2f);

        StartCoroutine(animateBoosters());

        yield return new WaitForSeconds(0.3f);


        RYHintAndChefTimerManager.SharedInstance().schedule(displayChefHintOverlayPanel);
        RYGridConfigManger.Instance().getCurrentCutSequenceType();
        AddHintTimer();
        // The chef hint interval is divided by 1000, turning milliseconds into seconds with
        // integer division, for example 4500 becomes 4.
        mHintTimer = RYUserConfigManager.SharedInstance().GetChefHintInterval() / 1000;
    }
#endif

    public void updateInGameBoosterCount()
    {
        for (int i = 0; i < currentInGameBoosterUI.Count; i++)
        {
            currentInGameBoosterUI[i].updateInGameBoosterCount();
        }
    }

    public override void UpdateDetails(object data)
    {
        bool isForAppCommand;
        if (RYUtilities.IsDeviceIPhoneX())
        {
            Vector3 pos = mBoosterTray.gameObject.transform.localPosition;
            mBoosterTray.gameObject.transform.localPosition = new Vector3(30f, pos.y, pos.z);

            mHintLoadingTextObject.offsetMax = new Vector2(0, 145f);
            mHintLoadingTextObject.offsetMin = new Vector2(0, 145f);

            mNewSplashHintTextObject.offsetMax = new Vector2(0, 145f);
            mNewSplashHintTextObject.offsetMin = new Vector2(0, 145f);

            Vector3 imgPos = mBoosterTrayImage.transform.localPosition;
            mBoosterTrayImage.transform.localPosition = new Vector3(imgPos.x, 100f, imgPos.z);

            mBoosterTrayImage.transform.localScale = new Vector3(1f, 1.15f, 1f);

            RectTransform rect_ = (RectTransform)mBoosterTrayImage.transform;
            float height = 200f;
            rect_.sizeDelta = new Vector2(rect_.rect.width, height);
            mBoosterTrayImage.GetComponent<Image>().sprite = iPhoneXtraySprite;
        }

        m_isEnabledByForce = false;

        m_chefEvlBtnFromPauseToResume = true;
        mLeftPanel.alpha = 1f;
        mCenterPanel.alpha = 1f;
        mRightPanel.alpha = 1f;
        isForAppCommand = false;

        // Launch commands and try-again parameters arrive through data. Any other type, or null,
        // counts as a normal entry, which checks for hints and clears the try-again flag.
        if (data != null)
            isForAppCommand = data.GetType() == typeof(GameScreenUIRelatedData);

        if (isForAppCommand)
        {
            if (data != null)
                ExecuteSreenCommand((GameScreenUIRelatedData)data);  // will be executed during launch
        }
        else
        {
            CheckForHints();
        }

        // The flag is cleared on every entry and set only when the dictionary carries the
        // FromTryAgainScreen key. OnDialogueEntryAnimationCompleted reads it afterwards.
        isFromTryAgain = false;
        if (data != null && data.GetType() == typeof(Dictionary<string, int>))
        {
            Dictionary<string, int> param = data as Dictionary<string, int>;
            if (param != null && param.ContainsKey("FromTryAgainScreen"))
            { 
                isFromTryAgain = true;
            }
        }


        base.UpdateDetails(data);
    }

    /// <summary>
    /// Execute the commands which are mainly if user request something thourgh notification.
    /// </summary>
    private void ExecuteSreenCommand(GameScreenUIRelatedData data)
    {
        if (RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == Almevia.UserInterface.UserInterfaceStates.GameScene)
        {
            switch (data.mType)
            {

            }
        }
    }

    public override void OnDialogueExitAnimationStarted()
    {
        m_moveCountBG.color = m_startColor;
        m_movePanelAnimator.enabled = false;
        m_moveCountBG.gameObject.transform.localScale = Vector3.one;
        m_moveTextObj.transform.localScale = Vector3.one;

        base.OnDialogueExitAnimationStarted();
    }

    public Vector3 getMovesPosition()
    {
        return textMoveCount.gameObject.transform.position;
    }
}
