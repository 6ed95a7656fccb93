/*
 * Popup that offers an upgrade for one chef. It takes the chef id and the screen that opened it
 * from the communication data, then fills titles, stats, chef looks and a looping booster
 * animation for the chef's next upgrade level. Upgrade Now opens the chef description screen and
 * hides this popup by scaling it to zero. When that screen closes, the popup restores its scale,
 * refreshes its content and backs out after a wait if the chef can no longer be upgraded. Both
 * buttons branch on the source state: LevelMap or OutOfMovesPopUp.
 */
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class RYAutoChefUpgrade : RYUserInterface
{
	[SerializeField]
	private ParticleSystem mParticleSystem;

	[SerializeField]
	private RYChefUI mSmallerChef;

	[SerializeField]
	private RYChefUI mBiggerChef;

	[SerializeField]
	private RYChefUI mBoosterSpine;

	[SerializeField]
	private TextMeshProUGUI mTitleText;

	[SerializeField]
	private TextMeshProUGUI mTitleTextDup;

	[SerializeField]
	private TextMeshProUGUI mDescriptionText;

	[SerializeField]
	private TextMeshProUGUI mCookingPowerText;

	[SerializeField]
	private TextMeshProUGUI mCookingPower;

	[SerializeField]
	private TextMeshProUGUI mCookingSpeedText;

	[SerializeField]
	private TextMeshProUGUI mCookingSpeed;

	[SerializeField]
	private TextMeshProUGUI mUpgradeNowText;

	/// <summary>
	/// OnUpgradeNowClicked and OnBackButtonClick read mSourceState from this, so they need
	/// UpdateDetails to have received non-null data first.
	/// </summary>
	private RYUserInterface.UserInterfaceCommunicationData mUserData;

	/// <summary>
	/// Stays -1 until UpdateDetails receives data.
	/// </summary>
	private int mChefId = -1;

	public override void UpdateDetails(object data)
	{
        // Without data there is no source state, so the description keeps its previous text.
        mUserData = (RYUserInterface.UserInterfaceCommunicationData)data;
        UpdateLocalizationString(mUserData != null ? mUserData.mSourceState : UserInterfaceStates.NoState);
		if (data != null)
		{
			// mOtherData must hold a value Convert.ToInt32 accepts; for example, a boxed 3 or the
			// string "3" gives chef 3.
			int num = Convert.ToInt32(mUserData.mOtherData);
			mChefId = num;
			InitializeProperties();
		}
		base.UpdateDetails(data);
	}


	/// <summary>
	/// Runs after a popup opened over this one closes: it refreshes the stats for the chef's new
	/// level, undoes the zero scale set by OnUpgradeNowClicked and replays the particles.
	/// </summary>
	public override void OnPopUpClosed(RYUserInterface.UserInterfaceCommunicationData inData)
	{
		InitializeProperties();
		base.transform.localScale = Vector3.one;
		OnEnable();
		CheckChefAvailabilityForUpgrade();
		base.OnPopUpClosed(inData);
	}

	private void UpdateLocalizationString(UserInterfaceStates inState)
	{
		RYLocalizationManager.SharedInstance().SetTextMat(mTitleText, FontMatType.eTitleMat, null);
		mTitleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_upgrade_title");
		mTitleTextDup.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_upgrade_title");
        // Any other state leaves the description text unchanged.
        if (inState == UserInterfaceStates.OutOfMovesPopUp)
            mDescriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("failed_auto_upgrade");
        else if (inState == UserInterfaceStates.LevelMap)
            mDescriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("auto_upgrade_desc");
        mCookingSpeedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
		mCookingPowerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("power");
		mUpgradeNowText.text = RYLocalizationManager.SharedInstance().getLocalizedString("upgrade_now");
    }

	private void OnEnable()
	{
		// Turning the object off and on again restarts the effect before Play.
		mParticleSystem.gameObject.SetActive(value: false);
		mParticleSystem.gameObject.SetActive(value: true);
		mParticleSystem.Play();
	}

	private void InitializeProperties()
	{
		mSmallerChef.AssignChefProperties(mChefId);
		mBiggerChef.AssignChefProperties(mChefId);
		mBoosterSpine.AssignIngredientProperties(mSmallerChef.INGRDIENT_TYPE, (ChefType)mChefId);
		List<int> list = new List<int>();
		// The two entries go to GetChefUpgradeData as (list[1], list[0]) but to ChangeChefLook as
		// (list[0], list[1]).
		list = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
		int num = list[1];
		int num2 = list[0];
		int num3 = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefHitPoint, num, num2));
		mCookingSpeed.text = num3.ToString();
		mBoosterSpine.AssignIngredientProperties(mSmallerChef.INGRDIENT_TYPE, (ChefType)mChefId);
		int num4 = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eBoosterRange, num, num2));
		string ingredientBoosterAnimationNames = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(mChefId, mBiggerChef.INGRDIENT_TYPE, mBiggerChef.CHEF_BOOSTER, num4);
		mBoosterSpine.PlayIngredientAnimation(ingredientBoosterAnimationNames, true, 1f, null, true);
		// Turning the spine off and on again restarts the booster animation that was just set.
		mBoosterSpine.gameObject.SetActive(value: false);
		mBoosterSpine.gameObject.SetActive(value: true);
		// The booster range minus one, clamped at zero, selects the strength text; for example,
		// range 3 gives 2, and range 0 gives -1, which clamps to 0.
		num4--;
		num4 = ((num4 <= -1) ? 0 : num4);
		mCookingPower.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mBiggerChef.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, num4);
		mBiggerChef.ChangeChefLook(num2, num);
	}

	public override void OnDialogueEntryAnimationCompleted()
	{
		base.OnDialogueEntryAnimationCompleted();
		StartCoroutine(PlayCheAnimations());
	}

	private IEnumerator PlayCheAnimations()
	{
		mSmallerChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1f, null, true);
		mBiggerChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1f, null, true);
		// Nothing runs after this wait; the coroutine only starts both idle loops.
		yield return new WaitForSeconds(0.3f);
	}

	public void OnUpgradeNowClicked()
	{
		// Coming from OutOfMovesPopUp, the game scene is closed and the failed level is settled
		// before the description opens; LevelMap needs no cleanup.
		switch (mUserData.mSourceState)
		{
		case UserInterfaceStates.OutOfMovesPopUp:
			try
			{
				// If the game scene lookup throws, the empty catch lets ResetOtherData still run.
				RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene).OnCloseButtonClick();
			}
			catch
			{
			}
			ResetOtherData();
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
			break;
		case UserInterfaceStates.LevelMap:
			break;
		}
		// The description screen receives the chef id and the source state as an int, sent with
		// AutoChefUpgrade as the sender.
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("chef", mChefId);
		dictionary.Add("ui", (int)mUserData.mSourceState);
        RYUserInterface.UserInterfaceCommunicationData inData = new RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.AutoChefUpgrade, AlertStatus.eOk, dictionary);
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefDescriptionScreen, inData);
		// Scaling to zero hides this popup while it stays open; OnPopUpClosed restores the scale.
		base.transform.localScale = Vector3.zero;
		mParticleSystem.gameObject.SetActive(value: false);
	}

	public override void OnBackButtonClick()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		switch (mUserData.mSourceState)
		{
		case UserInterfaceStates.LevelMap:
		{
			base.OnBackButtonClick();
			RYLevelMapScreen rYLevelMapScreen = null;
			try
			{
				// If the lookup throws, the empty catch leaves the reference null and the pointer
				// checks are skipped.
				rYLevelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
			}
			catch
			{
			}
			if (rYLevelMapScreen != null)
			{
				rYLevelMapScreen.PrePointerChecks();
			}
			break;
		}
		case UserInterfaceStates.OutOfMovesPopUp:
			Invoke("DelayedDisplayToLevelFail", 0.4f);
			base.OnBackButtonClick();
			RYUserInterfaceManager.SharedInstance().DelayedSafeDisplayUI(UserInterfaceStates.LevelFail);
			break;
		}
	}

	private void ResetOtherData()
	{
		// Settles a lost level: it resets the scene, spends energy unless unlimited lives are on,
		// logs an "Out of Moves" loss and ends any tutorials.
		RYGameSceneManager.SharedInstance().ResetGameScene(false);
		if (!RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled())
		{
			GameEventManager.Instance.onEventReduceEnergySuccess();
		}
		RYAnalyticsEventManager.SharedInstance().LevelOverEvents(RYGamePlayer.SharedInstance().CURRENT_LEVEL, won: false, "Out of Moves", RYGamePlayer.SharedInstance().IS_NEAR_MISS);
		RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
		RYTutorialManager.SharedInstance().EndTutorial(isSwaperTutorialEnd: false);
	}

	private void CheckChefAvailabilityForUpgrade()
	{
		// Checked only after a popup over this one closes; if the chef is not ready, the popup
		// leaves through OnBackButtonClick, which branches on the source state.
		if (!RYChefDetailManager.SharedInstance().IsChefReadyToBeUpgraded(mChefId))
		{
			StartCoroutine(CloseUIAfterWait());
		}
	}

	private IEnumerator CloseUIAfterWait()
	{
		yield return RYConstants.kPointFourSeconds;
		OnBackButtonClick();
	}
}
