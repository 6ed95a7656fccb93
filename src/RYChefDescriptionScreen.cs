using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using Almevia.SpineController;
using Almevia.UserInterface;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chefs screen: a ring for each chef; a tap on a ring zooms into that chef (SelectChefButton,
/// then the ring's calls as its zoom ends) and opens the chef's upgrade panel, from which the info
/// panel can be opened. The screen is opened from the level map, the pay gate, the auto upgrade
/// offer or the in-game team selection, with { "chef": id } to open one chef directly.
/// </summary>
public class RYChefDescriptionScreen : RYUserInterface
{
	public RYChefUpgradeUI mChefUpgradeUI;
	public RYChefInfoUI mChefInfoUI;

	[SerializeField] private Image m_subUpgradeBaseImg;
	[SerializeField] private Button m_backButton;
	// Where the chef stands on the upgrade panel, and on the info panel (where a special chef not
	// bought yet goes straight).
	[SerializeField] private Transform m_upgradeChefAnchor;
	[SerializeField] private Transform m_infoChefAnchor;
	// A ring for each chef, in the order of their unlock levels; rings beyond the chefs show coming soon.
	[SerializeField] private RYRingController[] m_rings;

	private UserInterfaceStates mSourceState = UserInterfaceStates.NoState;
	private bool mAutoCloseAfterEvolve;
	private int mSelectedChefId = -1;
	private bool mChefSelected;
	private bool mScreenMoving;
	private bool mCardTutorialExecuting;

	public bool FROM_AUTO_UPGRADE
	{
		get { return mSourceState == UserInterfaceStates.AutoChefUpgrade; }
	}

	public bool FROM_TEAMSELECTION_INGAME
	{
		get { return mSourceState == UserInterfaceStates.TeamSelectionInGameplay; }
	}

	/// <summary>
	/// Rings take taps only while no chef is open.
	/// </summary>
	public bool CAN_ALLOW_RING_CLICK
	{
		get { return !mChefSelected; }
	}

	public bool CARD_TUTORIAL_EXECUTING
	{
		get { return mCardTutorialExecuting; }
	}

	public override void UpdateDetails(object data)
	{
		UserInterfaceCommunicationData commData = data as UserInterfaceCommunicationData;
		mSourceState = commData != null ? commData.mSourceState : UserInterfaceStates.NoState;
		Dictionary<string, object> otherData = commData != null ? commData.mOtherData as Dictionary<string, object> : null;
		mAutoCloseAfterEvolve = otherData != null && otherData.ContainsKey("autoclose_after_evolve");
		mChefSelected = false;
		mScreenMoving = false;
		mCardTutorialExecuting = false;
		m_subUpgradeBaseImg.gameObject.SetActive(false);
		mChefUpgradeUI.gameObject.SetActive(false);
		mChefInfoUI.gameObject.SetActive(false);
		UpdateBackButtonState(true);
		List<int> chefs = RYChefDetailManager.SharedInstance().GetAllChefIds();
		for (int i = 0; i < m_rings.Length; i++)
		{
			m_rings[i].ResetRingController();
			if (i >= chefs.Count)
			{
				m_rings[i].SetCommingSoonData(null);
				continue;
			}
			bool isSpecial = (ChefSpecialType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefs[i], ChefParam.eChefSpecialType)) != ChefSpecialType.eNormal;
			IngredientsType ringIngredient = (IngredientsType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefs[i], ChefParam.eIngredientType));
			m_rings[i].SetRingData(null, RYChefDetailManager.SharedInstance().IsCharacterUnlocked(chefs[i]), chefs[i], isSpecial, ringIngredient, null, null);
		}
		if (otherData != null && otherData.ContainsKey("chef"))
		{
			mSelectedChefId = Convert.ToInt32(otherData["chef"]);
			mChefSelected = true;
			OpenChef(false);
		}
	}

	public override void OnDialogueEntryAnimationStarted()
	{
		mScreenMoving = true;
		base.OnDialogueEntryAnimationStarted();
	}

	public override void OnDialogueEntryAnimationCompleted()
	{
		mScreenMoving = false;
		base.OnDialogueEntryAnimationCompleted();
	}

	/// <summary>
	/// True while the screen itself moves (its entry, or the zoom into a chef).
	/// </summary>
	public bool isScreenMoveFinish()
	{
		return mScreenMoving;
	}

	public bool IsChefLoaded(int inChefId)
	{
		return RYSpineAnimationController.SharedInstance().GetChefSpineAnimationAsset((ChefType)inChefId) != null;
	}

	public Image getSubUpgradeBaseImg()
	{
		return m_subUpgradeBaseImg;
	}

	public Vector3 GetChefPossition(bool isBypass, int inChefId)
	{
		return isBypass ? m_infoChefAnchor.position : m_upgradeChefAnchor.position;
	}

	/// <summary>
	/// Every chef's art is drawn to one size, so a scale needs no adjusting for the chef.
	/// </summary>
	public float GetAdjustScaleValue(float inScale, int inChefId)
	{
		return inScale;
	}

	/// <summary>
	/// A ring was tapped: the screen is busy until the chef's panel opens.
	/// </summary>
	public void SelectChefButton(int inIndex, int inChefId, GameObject inChefSpineObj, bool isSpecial, bool isPurchased, bool isBypass)
	{
		mSelectedChefId = inChefId;
		mChefSelected = true;
		mScreenMoving = true;
		UpdateBackButtonState(false);
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
	}

	/// <summary>
	/// The ring's zoom covers the screen: the dot pattern behind the chef settles in.
	/// </summary>
	public void ScaleAnim()
	{
		Transform pattern = m_subUpgradeBaseImg.transform;
		pattern.DOKill();
		pattern.localScale = Vector3.one * 1.1f;
		pattern.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutSine);
	}

	public void FinishChefMove(bool isBypass)
	{
		mScreenMoving = false;
	}

	/// <summary>
	/// The chef finished its move: its panel takes over.
	/// </summary>
	public void FinishIdleAnimationChef(bool isBypass)
	{
		OpenChef(isBypass);
	}

	private void OpenChef(bool isBypass)
	{
		mScreenMoving = false;
		IngredientsType ingredient = (IngredientsType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(mSelectedChefId, ChefParam.eIngredientType));
		mChefUpgradeUI.InitializeScreen(mSelectedChefId, ingredient, isBypass);
		mChefUpgradeUI.CenterImageAnimated(isBypass);
		mChefUpgradeUI.EnableCenterChef(isBypass);
		UpdateBackButtonState(true);
	}

	public void UpdateBackButtonState(bool inIsActive)
	{
		m_backButton.interactable = inIsActive;
	}

	/// <summary>
	/// An upgrade tap: a running upgrade tutorial's hand is no longer needed.
	/// </summary>
	public void OnPromoteClicked()
	{
		if (mCardTutorialExecuting)
		{
			RYUserInterfaceManager.SharedInstance().mTutorials.HideTutorialHand();
		}
	}

	/// <summary>
	/// The upgrade panel has come in: the screen's tutorial for the player's level, if any, shows now.
	/// </summary>
	public void TutorialAfterUpgradeScreenAnimation()
	{
		RYTutorialManager tutorials = RYTutorialManager.SharedInstance();
		tutorials.InitiateTutorialForLevel(UI_STATE, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
		if (tutorials.CURRENT_TUTORIAL != null && tutorials.CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eChefEvolvAndUpgradeTutorial)
		{
			mCardTutorialExecuting = true;
			tutorials.DisplayTheCurrentTutorial();
		}
	}

	/// <summary>
	/// An upgrade has played out: its tutorial step is done. Opened from the in-game team selection to
	/// evolve a chef, the screen closes by itself.
	/// </summary>
	public void TutorialAfterPromoteAnimation()
	{
		if (mCardTutorialExecuting)
		{
			mCardTutorialExecuting = false;
			RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
		}
		if (mAutoCloseAfterEvolve)
		{
			mAutoCloseAfterEvolve = false;
			StartCoroutine(AutoCloseRequestFromTeamSelcnInGame());
		}
	}

	/// <summary>
	/// Opened from the pay gate to upgrade a chef: the upgrade done, the screen goes back to the gate.
	/// </summary>
	public void CheckForPaygateAutoClose()
	{
		if (mSourceState == UserInterfaceStates.PayGate)
		{
			OnPressedCloseButton(false);
		}
	}

	/// <summary>
	/// Back to the game after a short look at the result.
	/// </summary>
	public IEnumerator AutoCloseRequestFromTeamSelcnInGame()
	{
		yield return new WaitForSeconds(1f);
		OnPressedCloseButton(false);
	}

	/// <summary>
	/// Closes the screen, handing back the chef last looked at. With inOpeningNext the caller opens
	/// the next screen at once, so the screen goes without its exit animation.
	/// </summary>
	public void OnPressedCloseButton(bool inOpeningNext)
	{
		object chef = mSelectedChefId >= 0 ? new Dictionary<string, object> { { "Chef_id", mSelectedChefId } } : null;
		UserInterfaceCommunicationData closeData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, chef);
		if (inOpeningNext)
		{
			OnExitButtonClick(UserInterfaceStates.NoState, closeData);
		}
		else
		{
			SetPopUpCloseCallbackData(closeData);
			OnBackButtonClick();
		}
	}
}
