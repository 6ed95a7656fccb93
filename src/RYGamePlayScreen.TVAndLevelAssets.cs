using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;

public partial class RYGamePlayScreen : RYUserInterface {

	private IEnumerator DelayedScrollSelection () {
		yield return RYConstants.kOneSeconds;
		m_scrollView.UpdateSelection (3);
	}

	public IEnumerator HandleMagicWandTutorial()
	{
		// Runs only once, after the wand's unlock level has been passed, while no other tutorial
		// is active; any failed check ends the coroutine without granting anything.
		if (RYTutorialManager.SharedInstance ().CURRENT_TUTORIAL != null
			|| !RYUserConfigManager.SharedInstance ().isBoosterUnlocked (VirtualPurchaseItems.eMagicWand)
			|| RYUserConfigManager.SharedInstance ().GetBoosterUnLockLevel (VirtualPurchaseItems.eMagicWand) >= RYGamePlayer.SharedInstance ().CURRENT_LEVEL
			|| RYUserConfigManager.SharedInstance ().IsMagicWandTutorialShown ())
			yield break;

		yield return RYConstants.kOneSeconds;

		Dictionary<string, object> msgObjectDict = new Dictionary<string, object>();
		msgObjectDict.Add("isMagicWandTut", true);
		msgObjectDict.Add("chef_id", ChefType.eBob);
		msgObjectDict.Add ("hint_string", "Bob_New_MagicBowl_Booster_Popout");
		// Chefs and the upgrade button are hidden so they do not overlap the chef hint popup.
		RYGameSceneManager.SharedInstance ().mChefController.setAllChefsVisiblity (false);
		RYGameSceneManager.SharedInstance ().GAME_PLAY_SCREEN.EnableUpgradeChefButton (false, false);
		UserInterfaceCommunicationData communicationdata = new UserInterfaceCommunicationData (UserInterfaceStates.GameScene, AlertStatus.eNuetral, msgObjectDict);		
		RYUserInterfaceManager.SharedInstance ().DisplayUserInterface (UserInterfaceStates.ChefHintInGame, communicationdata);

		int currentWandCount = RYUserConfigManager.SharedInstance ().GetUserInGameBoosterCount (VirtualPurchaseItems.eMagicWand);
		int rewardCount = 3;
		List<object> packDetails = RYVirtualItemDetailManager.SharedInstance ().GetInGameBoosterPacksDetails (VirtualPurchaseItems.eMagicWand) as List<object>;
		if (packDetails != null) {
			// Only the first pack entry is read, and its second element is taken as the wand
			// count; a pack list that is present but empty or short throws here rather than
			// falling back to 3.
			rewardCount = Convert.ToInt32 ((packDetails [0] as List<object>) [1]);
			// The grant is one less than the pack size, but never below the pack size when that
			// would reach zero or less, e.g. pack 5 gives 4, pack 1 gives 1, pack 0 stays 0.
			rewardCount = rewardCount - 1 <= 0 ? rewardCount : rewardCount - 1;
		}
		// The grant and the shown flag are written after the hint is displayed, so the player sees
		// the chef hint before the count changes; setting the flag last keeps a failed grant from
		// marking the tutorial as done.
		RYUserConfigManager.SharedInstance ().SetUserInGameBoosterCount (VirtualPurchaseItems.eMagicWand, currentWandCount + rewardCount, true);
		RYUserConfigManager.SharedInstance ().SetMagicWandTutorialShown ();
	}

	IEnumerator setCutSceneStatus() {
		isInitialWaiting = true;
		// Blocks input-dependent logic for the fixed 11.5 second length of the opening cut scene.
		yield return new WaitForSeconds (11.5f);
		this.isInitialWaiting = false;
	}

	IEnumerator ApplyTargetEffect(GameObject targetObj, GameObject tickImageObject)
	{
		yield return delayTimeForGoal;
		targetObj.transform.localScale = Vector3.one;

		Hashtable hashtable = new Hashtable();
		hashtable["time"] = 0.1f;
		hashtable["easetype"] = iTween.EaseType.linear;
		hashtable["x"] = 1.7f;
		hashtable["y"] = 1.7f;
		iTween.ScaleFrom(targetObj,hashtable);

		if (tickImageObject != null)
		{
			tickImageObject.transform.localScale = Vector3.one;
			Hashtable tickImageObjectTable = new Hashtable ();
			tickImageObject.SetActive(true);
			tickImageObjectTable["time"] = 2.0f;
			tickImageObjectTable["easetype"] = iTween.EaseType.linear;
			tickImageObjectTable["x"] = 2.0f;
			tickImageObjectTable["y"] = 2.0f;
			RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_goal_complete_01, false, 0, 1f, 1f);
			iTween.ScaleFrom(tickImageObject,tickImageObjectTable);

		}
	}

#if REPEAT_OF_RYGAMEPLAYSCREEN_CHEF_UPGRADE_AND_TV
	private IEnumerator animateBoosters(){
		yield return new WaitForSeconds (0.2f);
		m_scrollController.ScrollTo (2, 0.6f);
	}
#endif

	IEnumerator AnimateBoosterWhiteImage(GameObject obj){
		yield return null;
		mBoosterUsageWhitePanel.gameObject.SetActive (true);
		mBoosterUsageWhitePanel.transform.position = obj.transform.position;
	}

	IEnumerator PlayTVStartAnimAndShowLevelCompleteAlert() {
		if(m_shouldShowTV){
			RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_tv_start_end, false, 0);
			float frameDelay = 0.5f;
			m_TvOnOffImage.sprite = m_TvOnOffSprites [0];
			yield return new WaitForSeconds (frameDelay);
			frameDelay = .2f;
			m_TvOnOffImage.sprite = m_TvOnOffSprites [1];
			yield return new WaitForSeconds (frameDelay);
			m_TvOnOffImage.sprite = m_TvOnOffSprites [2];
			float randomValue = 1.0f;

			// Flipping the Y scale sign every 0.02 seconds mirrors the image 14 times for a
			// flicker lasting about 0.28 seconds, ending with the normal orientation.
			for (int i = 0; i < 14; i++) {
				this.m_TvOnOffImage.transform.localScale = new Vector3 (1.0f, (randomValue), 1.0f);
				randomValue = -randomValue;
				yield return new WaitForSeconds (0.02f);
			}

			m_lvlCmpltAlertScreen.StartCutSceneAnimation (cutSceneType);
			yield return new WaitForSeconds (0.02f);
			this.m_TvOnOffImage.gameObject.SetActive (false);
			playCutScene ();
		}else{
			m_lvlCmpltAlertScreen.StartCutSceneAnimation (cutSceneType);
			yield return new WaitForSeconds (0.02f);
			playCutScene ();
		}
	}

	IEnumerator showCutSceneText() {
		Invoke ("ShowSkipButton", 3.0f);
		m_CutSceneTextFx.gameObject.SetActive (true);
		float delayTime = 0.8f;
		float startDelay = 1.5f;
		cutSceneTextPrevPos = new Vector3 (0.0f, -2.9f, 90.0f);

		yield return new WaitForSeconds (startDelay+1.0f);

		totalCutsceneLines = m_CutSceneTextFx.text.Split ('\n');
		int linesCount = totalCutsceneLines.Length;
		// Captions of one or two lines stay on screen longer; the values are chosen before the
		// loop uses them.
		if (linesCount < 3) {
			delayTime = 1.8f;
			startDelay = 2.5f;
		}


		for(int i =0; i< linesCount; i++){
			// Each line is placed 0.4 units lower than the previous one, measured from the fixed
			// base position.
			m_CutSceneTextFx.transform.position = new Vector3(cutSceneTextPrevPos .x,cutSceneTextPrevPos.y- (i+1) * 0.4f,cutSceneTextPrevPos.z);
			m_CutSceneTextFx.text = totalCutsceneLines[i];
			m_CutSceneTextFx.DOFade (1, delayTime);
			// The last GingiMan caption lingers one second more; startDelay is never reset, so
			// this only affects the final line.
			if (cutSceneType == CutSceneType.eCutScene_GingiMan && i == (linesCount-1)) {
				startDelay += 1.0f;
			}
			m_CutSceneTextFx.DOFade (0, delayTime).SetDelay (startDelay);
			// Waits for the fade in and fade out plus a 0.5 second gap, e.g. 2 × 0.8 + 0.5 = 2.1
			// seconds per line.
			float delay = ((2.0f * delayTime) + 0.5f);
			yield return new WaitForSeconds(delay);
		}
	}

	IEnumerator PlayTVStopAnimAndHideTransitionMask() {
		yield return new WaitForSeconds (0.25f);
		RYSoundManager.SharedInstance().PlaySFX (AudioClips.sx_tv_start_end, false, 0);

		m_TvOnOffImage.sprite = m_TvOnOffSprites [2];
		m_TvOnOffImage.gameObject.SetActive(true);
		float randomValue = 1.0f;
		for (int i = 0; i < 6; i++) {
			this.m_TvOnOffImage.transform.localScale = new Vector3 (1.0f, (randomValue), 1.0f);
			randomValue = -randomValue;
			yield return new WaitForSeconds (0.02f);
		}

		// Scale is reset because the even flip count alone leaves the sign to chance if the loop
		// count changes.
		this.m_TvOnOffImage.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		m_TvOnOffImage.sprite = m_TvOnOffSprites [1];
		yield return new WaitForSeconds (0.1f);
		this.m_TvOnOffImage.gameObject.SetActive(false);
		ResetCutScenePos ();
		StartCoroutine(HideTransitionMask());
	}

	public IEnumerator LoadLevelAssets () {

		// Set before the first yield so the download is treated as finished as soon as level
		// loading starts.
		mAssetDownloadComplete = true;

		yield return null;

		// Each step adds the last frame's time, so totalTime approximates the time spent loading
		// across the yielded frames.
		totalTime += Time.deltaTime;
		mLoadProgress = 0.05f;
		// Comic strip bundles are unloaded before the unused-asset sweep so their assets can be
		// freed by it.
		RYAssetBundleManager.SharedInstance().UnloadAllComicStripAssetBundles();
		Resources.UnloadUnusedAssets();

		yield return null;

		totalTime += Time.deltaTime;
		mLoadProgress = 0.1f;
		RYGameSceneManager.SharedInstance().mGridManager.StartGrid(false);
		RYGameSceneManager.SharedInstance().mGridManager.createGridBackGround(false);

		yield return null;

		totalTime += Time.deltaTime;
		mLoadProgress = 0.3f;
		RYUserConfigManager.SharedInstance().SaveUpdatedUserData();
		LoadChefSpineAsset();
		// Pools are cleared here and refilled one frame later, spreading the work over separate
		// frames.
		RYGameSceneManager.SharedInstance().clearPoolObjects();

		yield return null;

		totalTime += Time.deltaTime;
		RYGameSceneManager.SharedInstance().poolObjects();
		mLoadProgress = 0.5f;

		yield return null;

		totalTime += Time.deltaTime;
		RYGameSceneManager.SharedInstance().StartGame(false);

		HidePauseMenu(false);

		mLoadProgress = 0.8f;

		yield return null;

		totalTime += Time.deltaTime;
		RYCellDisplayManager.SharedInstance ().loadsAssetsSmartly ();
		mLoadProgress = 1.0f;

		yield return null;

		totalTime += Time.deltaTime;

		HintStatus hintType = RYGridConfigManger.Instance().GetLevelHintstatus();

		int loadingDelay = RYConfigManager.SharedInstance().getLoadingDelay(hintType,isFromTryAgain);

		//show splash screen until this
		mCurrentAssetBundleProgress = 110.01f;
		mDisplayProgressSpeed = 3.0f;

		// Keeps the splash screen up until the configured minimum loading time has passed, e.g. a
		// 4 second delay after 0.3 seconds of loading waits 3.7 more; longer loads skip the wait.
		if (totalTime < loadingDelay) {
			float delayTime = loadingDelay - totalTime;
			delayTime = delayTime < 0 ? 0 : delayTime;
			yield return new WaitForSeconds (delayTime);
		}



		mHintTemplate.gameObject.SetActive(false);

		updateInGameBoosterPosition();

		mSplashScreen.gameObject.SetActive(false);

		totalTime = 0.0f;

		RYGameSceneManager.SharedInstance().DisplayGoalPanel();
		RYGameSceneManager.SharedInstance().StartPlay();

		m_scrollController.ScrollTo(0,0.0f);
		// Boosters scroll into view only when more than three are unlocked; the view is reset to
		// the start first.
		if(m_unlockedInGameBoosterIds.Count>3)
			StartCoroutine (animateBoosters ());
	}

	IEnumerator AnimateEndGameUIRefs () {
		WaitForSeconds popDelay = new WaitForSeconds (0.15f);
		for (int i = 0; i < uiRefForAnim.Count; i++) {
			// Running tweens are stopped first so they cannot overwrite the scale set below.
			uiRefForAnim [i].gameObject.transform.DOKill (false);
		}

		for (int i = 0; i < uiRefForAnim.Count; i++) {
			// The first three references snap to full size; the rest pop in one by one, 0.15
			// seconds apart.
			if (i > 2) {
				yield return popDelay;
				uiRefForAnim [i].gameObject.transform.DOScale (Vector3.one, 0.8f).SetEase (Ease.OutElastic);
			} else {
				uiRefForAnim [i].gameObject.transform.localScale = Vector3.one;
			}
		}
	}

	private IEnumerator UpdateScrollSelectionAfterDelay () {
		yield return RYConstants.kOneSeconds;
		m_scrollView.UpdateSelection (3);
	}
}
