/*
 * Plays a chef-unlock reveal and then shows the unlocked chef's info screen with a share option.
 * UpdateDetails takes a chef type, fills texts and colours, resets every animated element to zero
 * scale or zero alpha, and starts a chain of stages. The background fades in while a coroutine
 * cycles its sprites, the box grows and opens, the chef flies out and dances, the background fades
 * out, and the character set moves into the info layout where the panels pop in. Each stage starts
 * the next from an iTween or DOTween completion callback, and iTween finds those callbacks by
 * method-name string. m_isLoadingEnabled blocks back, close and repeated share presses while a
 * share is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

using TMPro;
using DG.Tweening;

using Almevia;
using Almevia.UserInterface;

	
public class RYNewChefOpenScreen : RYUserInterface
{
		
	/// <summary>
	/// Chef shown on the info screen; after AssignChefProperties its INGRDIENT_TYPE, CHEF_Type,
	/// CHEF_BOOSTER and BOOSTER_RANGE feed the booster display.
	/// </summary>
	[SerializeField] private RYChefUI ryChefUI;
	/// <summary>
	/// Chef that emerges from the box during the reveal, starting at the box position with zero
	/// scale.
	/// </summary>
	[SerializeField] private RYChefUI m_ChangeChefRYChefUi;
	[SerializeField] private Button m_HomeButton;

	[SerializeField] private RYBoxSpineUI m_BoxSpineUI;
	[SerializeField] private RectTransform upgradeScreenTransform;
	[SerializeField] private RectTransform infoScreenTransform;
	[SerializeField] private RectTransform animScreenTransform;
	[SerializeField] private RectTransform chefPosInAnimTransform;
	/// <summary>
	/// Group that ResetAnimation places at upgradeScreenTransform, FinishFirstAnim sizes, and
	/// StartUpgradeToInfoScreenAnimation moves to infoScreenTransform.
	/// </summary>
	[SerializeField] private GameObject CharacterSet;
	[SerializeField] private GameObject infoTextPanel;
	[SerializeField] private GameObject m_ChefAnimScreen;
	[SerializeField] private GameObject m_TopPanel;
	[SerializeField] private GameObject m_MiddlePanel;

	[SerializeField] public Image MiddleColorImg;

	[SerializeField] private Image m_Bg_Up;
	[SerializeField] private Image m_Bg_Down;
	[SerializeField] private Image m_BgLight_1;
	[SerializeField] private Image m_BgLight_2;

	/// <summary>
	/// Cycled by PlayBackAnimation through indices 0 to 2, so it needs at least three sprites.
	/// </summary>
	[SerializeField] private Sprite[] m_BackScreenImg;

	[SerializeField] private VerticalLayoutGroup m_VerticalLayoutGroup;

	[SerializeField] private GameObject m_shareButtonLoading;
	[SerializeField] private GameObject m_shareButtonContents;
	[SerializeField] private RYSpineUISocialGift m_spineUIShare;
	[SerializeField] private GameObject m_shareButton;

	[HeaderAttribute("Localization_Text"),SerializeField] private TextMeshProUGUI m_ChefNameValue;
	[SerializeField] private TextMeshProUGUI m_shareText;
	[SerializeField] private TextMeshProUGUI m_ChefDescriptionText;

	[SerializeField] private TextMeshProUGUI m_YouOpenNewChefText;
	[SerializeField] private TextMeshProUGUI m_flyerText;

	[SerializeField] private Button m_ChefButton;
	[SerializeField] private Image m_upperBar;
	[SerializeField] private Image m_Seprator;

	[SerializeField] private TextMeshProUGUI m_InfoCookingHeaderText;
	[SerializeField] private TextMeshProUGUI m_InfoCookingValue;

	[SerializeField] private TextMeshProUGUI m_InfoPowerHeaderText;

	[SerializeField] private TextMeshProUGUI m_BoosterLevelText;
	[SerializeField] private TextMeshProUGUI m_BoosterTitleText;
	[SerializeField] private TextMeshProUGUI m_BoosterDescriptionText;

	[SerializeField] private Image mChefBaseImg;
	[SerializeField] private Image mInfoBoosterBorderSpeedImg;
	[SerializeField] private Image mInfoBoosterBorderPowerImg;

	[SerializeField] private Image mInfoBoosterTextBaseSpeedImg;
	[SerializeField] private Image mInfoBoosterTextBasePowerImg;

	[SerializeField] private GameObject infoCookingSpeedPanel;
	[SerializeField] private GameObject infoPowerPanel;

	[SerializeField] public RYChefUI ryBoooster;
	/// <summary>
	/// All entries are tinted by ingredient; the parent of entry 0 is scaled, so the array must not
	/// be empty.
	/// </summary>
	[SerializeField] Image[] m_BackRayGlowObj;

	/// <summary>
	/// World position captured in Start and restored by ColorTweenComplete after each flyer
	/// animation.
	/// </summary>
	Vector3 m_initialFlyTextPos;
	/// <summary>
	/// Keeps the PlayBackAnimation coroutine looping while true.
	/// </summary>
	bool isPlayBackAnimation;

	Almevia.ChefType clickedChefType;

	/// <summary>
	/// Guards chef taps and the idle loop so that only one chef animation sequence runs at a time.
	/// </summary>
	bool isChefAnimating;
	/// <summary>
	/// Set from chef data in updateScreenData; decides whether the ray glow scales in on the info
	/// screen.
	/// </summary>
	bool isSpecialChef;

	/// <summary>
	/// True while a share request is pending; blocks share, back and close.
	/// </summary>
	bool m_isLoadingEnabled;

	void Start() {
		m_initialFlyTextPos = m_flyerText.transform.position;
	}

	public override void UpdateDetails(object data)
	{
		// Convert.ToInt32 throws if data is not numeric; the number is cast straight to the chef
		// enum.
		int levelVal  = System.Convert.ToInt32(data);
		clickedChefType = (Almevia.ChefType)levelVal;
		InitializeText();

		// ResetAnimation deactivates m_MiddlePanel and updateScreenData reactivates it, so the
		// reset must come first, and both must finish before the first animation starts.
		ResetAnimation();
		updateScreenData();
		StartFirstAnimation();
	}

    public override void OnDialogueEntryAnimationStarted()
    {
		// Level map music plays while this screen is open.
		RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map,true,0f,0.6f);
		EnableShareLoading(false);
		// The share gift spine is hidden first and is shown and animated only when CanFBReward
		// allows it.
		m_spineUIShare.gameObject.SetActive(false);
		if(RYUtilities.CanFBReward())
		{
			m_spineUIShare.gameObject.SetActive(true);

			m_spineUIShare.AssignSocialGiftUIProperties ();
			m_spineUIShare.PlayJumpAnimation();
		}

		// The share button stays hidden until StartUpgradeToInfoScreenAnimation decides whether to
		// show it.
		m_shareButton.SetActive(false);
		base.OnDialogueEntryAnimationStarted();
    }

    public override void OnDialogueEntryAnimationCompleted()
    {
        base.OnDialogueEntryAnimationCompleted();
    }

	void InitializeText()
	{
		m_flyerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("coming_soon");
		m_YouOpenNewChefText.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_unlocked");

		// The share label depends on the login state; OnPopUpClosed switches it to "share" after a
		// login.
		if(RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
			m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
		else
			m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("connect");

	}

	void ResetAnimation()
	{
		// The chef starts at the box position with zero scale, so it appears to come out of the
		// box when OpenBoxTrigger tweens it.
		m_ChangeChefRYChefUi.transform.position = m_BoxSpineUI.transform.position;
		m_ChangeChefRYChefUi.transform.localScale = Vector3.zero;

		// FinishFirstAnim restores the scale from upgradeScreenTransform before the group moves.
		CharacterSet.transform.position = upgradeScreenTransform.transform.position;
		CharacterSet.transform.localScale = Vector3.zero;

		m_BoxSpineUI.transform.localScale = Vector3.zero;

		// Alpha is zeroed here so that GlowBackAnimation can fade the background in from 0 to 1.
		m_Bg_Up.color = new Color(m_Bg_Up.color.r,m_Bg_Up.color.g,m_Bg_Up.color.b,0);
		m_Bg_Down.color = new Color(m_Bg_Down.color.r,m_Bg_Down.color.g,m_Bg_Down.color.b,0);

	   m_BgLight_1.color = new Color(m_Bg_Up.color.r,m_Bg_Up.color.g,m_Bg_Up.color.b,0);
		m_BgLight_2.color = new Color(m_Bg_Down.color.r,m_Bg_Down.color.g,m_Bg_Down.color.b,0);

		
		m_YouOpenNewChefText.transform.localScale = Vector3.zero;
		
		m_ChefAnimScreen.SetActive(true);
		m_TopPanel.SetActive(false);
		m_MiddlePanel.SetActive(false);
	   
		//infoTextPanel
		DOTween.Kill(infoTextPanel.transform);
		// Each DOTween.Kill comes before the scale reset so that a tween left over from an earlier
		// showing cannot overwrite the zero scale.
		infoTextPanel.transform.localScale = Vector3.zero;
		infoTextPanel.SetActive(false);

		DOTween.Kill(m_shareButton.transform);
		m_shareButton.transform.localScale = Vector3.zero;
		m_shareButton.SetActive(false);

		DOTween.Kill(infoCookingSpeedPanel.transform);
		infoCookingSpeedPanel.transform.localScale = Vector3.zero;
		infoCookingSpeedPanel.SetActive(false);

		DOTween.Kill(infoPowerPanel.transform);
		infoPowerPanel.transform.localScale = Vector3.zero;
		infoPowerPanel.SetActive(false);

		DOTween.Kill(ryBoooster.transform);
		ryBoooster.transform.localScale = Vector3.zero;

		DOTween.Kill(mChefBaseImg.transform);
		mChefBaseImg.transform.localScale = Vector3.zero;
		
		// Entry 0's parent holds the whole ray glow, which is scaled in only for special chefs.
		DOTween.Kill(m_BackRayGlowObj[0].transform.parent.transform);
		m_BackRayGlowObj[0].transform.parent.transform.localScale = Vector3.zero;

		DOTween.Kill(m_ChefDescriptionText.transform);
		m_ChefDescriptionText.transform.localScale = Vector3.zero;
		
		isChefAnimating = false;
		// Chef taps stay disabled until FinishUpgradeToInfoScreenAnimation turns them back on.
		m_ChefButton.interactable = false;
	   

	}

	void updateChefBaseImg(Almevia.IngredientsType currentIngredientsType)
	{
		 // The base sprite is chosen by the chef's ingredient type, which setBgColor supplies.
		 mChefBaseImg.sprite = RYCellDisplayManager.SharedInstance().GetBaseForIngredient(currentIngredientsType);
	 }

	void updateScreenData()
	{	
		setBgColor();

		m_ChangeChefRYChefUi.AssignChefProperties((int)clickedChefType);
		m_ChangeChefRYChefUi.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true);
	   
	   ryChefUI.AssignChefProperties((int)clickedChefType);
	   ryChefUI.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true);

	   m_BoxSpineUI.AssignBoxProperties(Almevia.ChefBoxes.eCommonChefBox);
	   m_BoxSpineUI.PlayBoxAnimation(Almevia.ChefBoxesAnimation.eBoxIdel, true);

	   // Uses ryChefUI's properties, so it must run after ryChefUI.AssignChefProperties above.
	   ryBoooster.AssignIngredientProperties(ryChefUI.INGRDIENT_TYPE,ryChefUI.CHEF_Type);
	   string animName = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames((int)clickedChefType, ryChefUI.INGRDIENT_TYPE,ryChefUI.CHEF_BOOSTER);
	   ryBoooster.PlayIngredientAnimation(animName,true);

	   ryBoooster.gameObject.SetActive(false);
	   ryBoooster.gameObject.SetActive(true);
		
		string strStingVal = RYChefDetailManager.SharedInstance().GetChefDataFromParam(System.Convert.ToInt32(clickedChefType),ChefParam.eChefName).ToString();
		m_ChefNameValue.text =  RYLocalizationManager.SharedInstance().getLocalizedString(strStingVal);
		strStingVal = RYChefDetailManager.SharedInstance().GetChefDataFromParam(System.Convert.ToInt32(clickedChefType),ChefParam.eChefDesc).ToString();
		m_ChefDescriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString(strStingVal);

		// Convert.ToInt16 throws OverflowException for values outside the short range before the
		// value widens to int.
		int val = System.Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData((int)clickedChefType,ChefParam.eChefHitPoint,0,1));
		m_InfoCookingValue.text = val.ToString();

		// BOOSTER_RANGE is one-based; for example, range 3 gives index 2, and range 0 gives -1,
		// which is clamped to 0.
		int booster_index = ryChefUI.BOOSTER_RANGE;

		booster_index = booster_index - 1;
		if(booster_index <= -1)
			booster_index = 0;

		m_BoosterLevelText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(ryChefUI.CHEF_BOOSTER,BoosterParam.eStrengthDisplay,booster_index);
		m_BoosterTitleText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(ryChefUI.CHEF_BOOSTER,BoosterParam.eName,booster_index);
		m_BoosterDescriptionText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(ryChefUI.CHEF_BOOSTER,BoosterParam.eDescription,booster_index);

		// The scale is set to one before the kill, so a pulse from an earlier chef does not leave
		// a grown button behind.
		m_HomeButton.transform.localScale = Vector3.one;

		DOTween.Kill(m_HomeButton.transform);
		if(clickedChefType == ChefType.eLeo)
		{
			// Only for eLeo, the home button pulses in x and y between 1 and 1.2, every 0.5
			// seconds in each direction, with no end until it is killed.
			m_HomeButton.transform.DOScale(new Vector3(m_HomeButton.transform.localScale.x + 0.2f,m_HomeButton.transform.localScale.y + 0.2f,m_HomeButton.transform.localScale.z),0.5f).SetLoops(-1,LoopType.Yoyo);
			ryBoooster.PlayIngredientAnimation(animName,true,0f);

		}
		// The special type is stored as a number in chef data and converted to the enum here.
		ChefSpecialType type =  (ChefSpecialType)System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam((int)clickedChefType,ChefParam.eChefSpecialType));
		if(type == ChefSpecialType.eSpecial)
		{
			isSpecialChef = true;
		}
		else
			{
				isSpecialChef = false;
			}

		m_MiddlePanel.SetActive(true);
	}

	/// <summary>
	/// Starts the sprite-cycling coroutine and a one-second alpha ramp whose completion,
	/// CompleateBackGlow, begins the box stage.
	/// </summary>
	void StartFirstAnimation()
	{
		float delay = 0f;

		isPlayBackAnimation = true;
		// The coroutine is started by its name as a string, so it can also be stopped by that
		// name.
		StartCoroutine("PlayBackAnimation");
		iTween.ValueTo(gameObject,iTween.Hash("from",(float)0,"to",(float)1,"time",1f,"delay",delay,"onupdate","GlowBackAnimation","onupdatetarget",gameObject,"oncomplete","CompleateBackGlow","oncompletetarget",gameObject));
	}
	
	/// <summary>
	/// Receives the iTween value; both the fade-in from 0 to 1 and the fade-out from 1 to 0 drive
	/// all four background alphas through here.
	/// </summary>
	void GlowBackAnimation(float val)
	{
		m_Bg_Up.color = new Color(m_Bg_Up.color.r,m_Bg_Up.color.g,m_Bg_Up.color.b, val);
		m_Bg_Down.color = new Color(m_Bg_Down.color.r,m_Bg_Down.color.g,m_Bg_Down.color.b, val);

		m_BgLight_1.color = new Color(m_BgLight_1.color.r,m_BgLight_1.color.g,m_BgLight_1.color.b, val);
		m_BgLight_2.color = new Color(m_BgLight_2.color.r,m_BgLight_2.color.g,m_BgLight_2.color.b, val);
	}

	void CompleateBackGlow()
	{
		float delay = 0f;
		// The box grows from zero to 2.3 over 0.4 seconds and then calls OpenBoxTrigger.
		iTween.ScaleTo(m_BoxSpineUI.gameObject,iTween.Hash("scale",new Vector3(2.3f,2.3f,2.3f),"delay",delay,"time",0.4f,"easetype",iTween.EaseType.easeInOutElastic,"oncomplete","OpenBoxTrigger","oncompletetarget",gameObject));
	}

	/// <summary>
	/// The box-open animation and its sound start at once; the punch starts at 0.8 seconds, and the
	/// chef moves and scales from 0.9 seconds for 1 second, so ChefOpenCompleate fires about 1.9
	/// seconds after this call.
	/// </summary>
	void OpenBoxTrigger()
	{
		m_BoxSpineUI.PlayBoxAnimation(Almevia.ChefBoxesAnimation.eBoxOpen,false);
		
		float delay = 0.8f;

		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_boxopening_01,false,0,1,1f);

		iTween.PunchScale(m_BoxSpineUI.gameObject,iTween.Hash("amount",new Vector3(3,3,3),"delay",delay,"time",1f));
		delay = delay + 0.10f;
		// islocal makes iTween use the local position of animScreenTransform instead of its world
		// position.
		iTween.MoveTo(m_ChangeChefRYChefUi.gameObject,iTween.Hash("position",animScreenTransform.localPosition,"delay",delay,"time",1f,"easetype",iTween.EaseType.easeOutExpo,"islocal",true));
		iTween.ScaleTo(m_ChangeChefRYChefUi.gameObject,iTween.Hash("scale",animScreenTransform.localScale,"delay",delay,"time",1f,"easetype",iTween.EaseType.easeInOutElastic,"oncomplete","ChefOpenCompleate","oncompletetarget",gameObject));

	}

	/// <summary>
	/// Timeline from this call: the box shrinks at 0 seconds, the unlocked text scales in at 1
	/// second, and at 3 seconds the chef moves to chefPosInAnimTransform while the background fades
	/// out over 1 second, ending in FinishFirstAnim at about 4 seconds.
	/// </summary>
	void ChefOpenCompleate()
	{
		m_TopPanel.SetActive(true);
		m_MiddlePanel.SetActive(true);

		float delay = 0f;
		m_ChangeChefRYChefUi.PlayChefAnimation(Almevia.ChefAnimationStatus.eDanceAnim,true);

		iTween.ScaleTo(m_BoxSpineUI.gameObject,iTween.Hash("scale",Vector3.zero,"delay",delay,"time",0.4f,"easetype",iTween.EaseType.easeInOutElastic));
		delay = delay + 1f;
		iTween.ScaleTo(m_YouOpenNewChefText.gameObject,iTween.Hash("scale",Vector3.one,"delay",delay,"time",0.8f,"easetype",iTween.EaseType.easeInOutElastic));

		delay = delay + 2f;
		iTween.MoveTo(m_ChangeChefRYChefUi.gameObject,iTween.Hash("position",chefPosInAnimTransform.localPosition,"delay",delay,"time",1f,"easetype",iTween.EaseType.easeOutExpo,"islocal",true));
		iTween.ScaleTo(m_ChangeChefRYChefUi.gameObject,iTween.Hash("scale",chefPosInAnimTransform.localScale,"delay",delay,"time",1f,"easetype",iTween.EaseType.easeInOutElastic));


		iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0f,"time",1f,"delay", delay,"onupdate","GlowBackAnimation","onupdatetarget",gameObject,"oncomplete","FinishFirstAnim","oncompletetarget",gameObject));
	}

	void FinishFirstAnim()
	{
		m_ChefAnimScreen.SetActive(false);
		CharacterSet.transform.localScale = upgradeScreenTransform.localScale;
		// The layout group stays disabled while CharacterSet and the panels animate, and
		// FinishUpgradeToInfoScreenAnimation re-enables it.
		m_VerticalLayoutGroup.enabled = false;

		StartUpgradeToInfoScreenAnimation ();
	}

	//Share button code Starts
	public void OnClickShare()
	{
		if(!m_isLoadingEnabled)
		{
			EnableShareLoading (true);

			// The image link carries the chef type as its number.
			string link = string.Format("{0}/rustleup/images/fbimages/chefs/{1}.png","https://www.studio.example",System.Convert.ToInt32(clickedChefType));

			if(RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
			{		
				m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
				
				string shareTitle =  RYLocalizationManager.SharedInstance().getLocalizedString("fb_image_share_title");
				string shareDesc =  RYLocalizationManager.SharedInstance().getLocalizedString("fb_image_share_desc");

                string videoLink = string.Empty;

                // Three share routes are tried in this order: feed share, Open Graph story, then
                // link with image. Each callback clears the spinner, and only on success does it
                // hide the button, show the reward dialog and log the share.
                if (RYUtilities.CanUseFBFeedShare()) {
					RYFacebookManager.SharedInstance().FeedShare("https://play.google.com/store/apps/details?id=com.example.fantasticchefs", shareTitle, videoLink, shareDesc, link, (bool responce) => {
						EnableShareLoading(false);
						if (responce) {
							m_shareButton.SetActive(false);
							displayShareSucessDialogue();
							RYAnalyticsEventManager.SharedInstance().FacebookShare("Chef Share");
						}
					});
                } else if (RYUtilities.CanUseFBOpenGraphStory()) {
					RYFacebookManager.SharedInstance().FacebookShareOpenGraphStory(link, (bool responce) => {
						EnableShareLoading(false);
						if (responce) {
							m_shareButton.SetActive(false);
							displayShareSucessDialogue();
							RYAnalyticsEventManager.SharedInstance().FacebookShare("Chef Share");
						}
					}, shareTitle, shareDesc, Almevia.FbShareOpenGraphType.eAchievement);
				} else {
					RYFacebookManager.SharedInstance().ShareLinkWithImage(link, (bool responce) => {
						EnableShareLoading(false);
						if (responce) {
							m_shareButton.SetActive(false);
							displayShareSucessDialogue();
							RYAnalyticsEventManager.SharedInstance().FacebookShare("Chef Share");
						}
					}, shareTitle, shareDesc);
				}
			}
			else
			{
				// Without a login the spinner is cleared at once and the login screen opens;
				// OnPopUpClosed updates the label when it returns.
				EnableShareLoading (false);
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.FBLoginLevelMap,1);
			}
		}
			
	}

	/// <summary>
	/// Builds the data for the success dialog; the reward entries are added only when the
	/// configured reward is above zero and CanFBReward is true.
	/// </summary>
	void displayShareSucessDialogue()
	{
		Dictionary<string, object> dialogData = new Dictionary<string, object>();
		int shareReward = RYConfigManager.SharedInstance().GetFbShareReward();

		dialogData["alert_type"] = Almevia.SimpleAlertTypes.eCommonSlideInPanel;
		dialogData["title"] = "success";
		dialogData["desc"] = "chef_share_success_desc";
		dialogData["bob_animation_name"] = "encouraging";
		if(shareReward > 0 && RYUtilities.CanFBReward())
		{
			dialogData["should_reward"] = 1;
			dialogData["reward_type"] = Almevia.RewardTypes.eGoldBars;
			dialogData["reward_count"] = shareReward;
		}

		dialogData["reward_reason"] = "Chef Share";

		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dialogData);
	}
	//Share button code End

	void EnableShareLoading(bool enable)
	{
		// If either object is missing, nothing changes, including m_isLoadingEnabled, so the share
		// and back guards stay open.
		if(m_shareButtonContents != null && m_shareButtonLoading != null) {
			m_isLoadingEnabled = enable;

			m_shareButtonLoading.SetActive(enable);
			m_shareButtonContents.SetActive(!enable);

			DOTween.Kill(m_shareButtonLoading.transform);
			if(enable) {
				// The spinner turns -360 degrees relative to its angle each second and loops until
				// the next call kills it.
				m_shareButtonLoading.transform.DORotate(new Vector3(0,0,-360.0f),1,RotateMode.Fast).SetRelative().SetLoops(-1);
			}
		}
	}

	void StartUpgradeToInfoScreenAnimation()
	{

        // For example, a start level of 5 with 6 LevelProgress entries shows the button; with 5
        // entries it stays hidden.
        if (RYConfigManager.SharedInstance().GetFbShareStartLevel() < RYUserConfigManager.SharedInstance().LevelProgress.Count && RYConfigManager.SharedInstance().IsSharingEnabled())
            m_shareButton.SetActive(true);

		infoTextPanel.SetActive(true);
		infoCookingSpeedPanel.SetActive(true);
		infoPowerPanel.SetActive(true);

		// Passing true completes the running tweens before they are killed, so CharacterSet starts
		// from their end values.
		DOTween.Kill(CharacterSet.transform,true);
		CharacterSet.transform.DOScale(new Vector3(0.9f,0.9f,0.9f),1f).SetDelay(0.3f);
        CharacterSet.transform.DOMove(infoScreenTransform.position, 1f, false).SetDelay(0.3f).OnComplete(ChefReachedOnInfoScreen);

		// Cooking plays once, and its callback returns the chef to a looping idle.
		ryChefUI.PlayChefAnimation(Almevia.ChefAnimationStatus.eCookingAnim,false,1,(bool resp)=>{
			ryChefUI.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim,true);
		});

	}

	/// <summary>
	/// Pops the info panels in over 0.3 seconds; completion of the infoTextPanel tween drives
	/// FinishUpgradeToInfoScreenAnimation.
	/// </summary>
	void ChefReachedOnInfoScreen()
	{
		infoCookingSpeedPanel.transform.DOScale(Vector3.one,0.3f);
		infoPowerPanel.transform.DOScale(Vector3.one,0.3f);
		ryBoooster.transform.DOScale(new Vector3(0.7f,0.7f,0.7f),0.3f);
		mChefBaseImg.transform.DOScale(Vector3.one,0.3f);

		if(isSpecialChef)
		{
			m_BackRayGlowObj[0].transform.parent.transform.DOScale(new Vector3(1.2f,1.2f,1.2f),0.3f);
		}

		// Scaled even when StartUpgradeToInfoScreenAnimation left the button inactive, so it shows
		// at full size if it is activated later.
		m_shareButton.transform.DOScale(Vector3.one, 0.3f);

		infoTextPanel.transform.DOScale(Vector3.one,0.3f).OnComplete(FinishUpgradeToInfoScreenAnimation);

	}

	/// <summary>
	/// iTween route that scales infoTextPanel and ends in the same
	/// FinishUpgradeToInfoScreenAnimation.
	/// </summary>
	void CharacterSetReached()
	{
		float delay = 0f;
		iTween.ScaleTo(infoTextPanel,iTween.Hash("scale",Vector3.one,"delay",delay,"time",0.4,"easetype",iTween.EaseType.easeOutExpo,"oncomplete","FinishUpgradeToInfoScreenAnimation","oncompletetarget",gameObject));
	}

	/// <summary>
	/// Ends the reveal: restores the layout, shows the description at once, enables chef taps and
	/// starts the idle wait.
	/// </summary>
	void FinishUpgradeToInfoScreenAnimation()
	{
		m_VerticalLayoutGroup.enabled = true;
		
		m_ChefDescriptionText.transform.localScale = Vector3.one;
		m_ChefButton.gameObject.SetActive(true);
		m_ChefButton.interactable = true;
		CheckForLoopAnimation();
	}

	void setBgColor()
	{
		// Every colour below is chosen by the chef's ingredient type from chef data, not by the
		// chef type itself.
		Almevia.IngredientsType IngType = (Almevia.IngredientsType)System.Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(System.Convert.ToInt32(clickedChefType),ChefParam.eIngredientType));

		MiddleColorImg.color = RYColorDataManager.SharedInstance().GetChefUpgradePatternBgColor(IngType);
		
		m_upperBar.color = RYColorDataManager.SharedInstance().GetHeaderBaseColor(IngType);
		m_Seprator.color = RYColorDataManager.SharedInstance().GetHeaderBorderColor(IngType);

		infoTextPanel.GetComponent<Image>().color = RYColorDataManager.SharedInstance().GetInfoBasePanelColor(IngType);

		mInfoBoosterBorderSpeedImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterBorderColor(IngType);
		mInfoBoosterBorderPowerImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterBorderColor(IngType);
		mInfoBoosterTextBaseSpeedImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterTitleBaseColor(IngType);
		mInfoBoosterTextBasePowerImg.color = RYColorDataManager.SharedInstance().GetInfoBoosterTitleBaseColor(IngType);
		m_InfoCookingValue.color = RYColorDataManager.SharedInstance().GetInfoBoosterNameColor(IngType);
		m_BoosterTitleText.color = RYColorDataManager.SharedInstance().GetInfoBoosterNameColor(IngType);
		m_BoosterLevelText.color = RYColorDataManager.SharedInstance().GetInfoBoosterLevelColor(IngType);
		m_BoosterDescriptionText.color = RYColorDataManager.SharedInstance().GetInfoBoosterDescriptionColor(IngType);

		updateChefBaseImg(IngType);

		for(int i = 0 ; i < m_BackRayGlowObj.Length ; i ++)
		{
			m_BackRayGlowObj[i].color = RYColorDataManager.SharedInstance().GetInfoScreenRayColor(IngType);
		}
	}


	public void OnPressedBackButton()
	{
		// Calls only the base handler, so unlike OnPressedCloseButton it plays no tap sound and
		// does not open the level map.
		if(!m_isLoadingEnabled)
			base.OnBackButtonClick();
	}

	public void OnPressedCloseButton()
	{
		if(!m_isLoadingEnabled)
			OnBackButtonClick();
	}

	public void OnPressedChef()
	{
		if(!isChefAnimating)
		{
			isChefAnimating = true;
			Almevia.ChefAnimationStatus tempType = Almevia.ChefAnimationStatus.eCookingAnim;
			// Random.Range with ints excludes the upper bound: 0 keeps cooking, 1 picks booster
			// and 2 picks dance.
			int randChefVal = UnityEngine.Random.Range(0,3);
			bool result = false;
			switch(randChefVal)
			{
				case 1:
					tempType = Almevia.ChefAnimationStatus.eBoosterAnim;
					break;
				case 2:
					tempType = Almevia.ChefAnimationStatus.eDanceAnim;
					result = true;
					break;
			}
			// Dance loops and has no completion callback, so an empty 3.5-second DOTween acts as
			// the timer that ends it.
			if(result)
			{
				ryChefUI.PlayChefAnimation(tempType,true);
				DOTween.To((res)=>{},0f,1,3.5f).OnComplete(FinishDanceAnim);
			}
			else
				ryChefUI.PlayChefAnimation(tempType,result,1,(bool resp)=>{
					ryChefUI.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim,true);
					isChefAnimating = false;
					CheckForLoopAnimation();
				});
		}
	}

	/// <summary>
	/// Shared end for dance, tap and idle-loop animations: back to idle, unlock taps and restart
	/// the wait.
	/// </summary>
	void FinishDanceAnim()
	{
		ryChefUI.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim,true);
		isChefAnimating = false;
		CheckForLoopAnimation();
	}

	void CheckForLoopAnimation()
	{
		// The five-second scale tween to one is a timer; killing it first restarts the wait each
		// time an animation ends.
		DOTween.Kill(m_ChefButton.transform);
		m_ChefButton.transform.DOScale(Vector3.one,5).OnComplete(startLoopAnimation);
	}

	void startLoopAnimation()
	{
		// Skipped if a tap animation is running or the button is inactive; otherwise cooking
		// plays, and FinishDanceAnim re-arms the timer, giving an idle animation about every five
		// seconds.
		if(!isChefAnimating && m_ChefButton.gameObject.activeSelf)
		{
			isChefAnimating = true;
			ryChefUI.PlayChefAnimation(Almevia.ChefAnimationStatus.eCookingAnim,false,1,(bool res)=>{
				FinishDanceAnim();
			});
		}
	}

	public override void OnBackButtonClick()
	{
		// The base handler runs first, then the tap sound, then the level map.
		if(!m_isLoadingEnabled)
		{
			base.OnBackButtonClick();
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01,false,0,1,1f);
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.LevelMap,null);
		}
	}

	public override void OnPopUpClosed(RYUserInterface.UserInterfaceCommunicationData inData)
	{
		base.OnPopUpClosed(inData);

		// Only a dictionary holding "fbLoginClose" equal to 1 changes the label; any other data is
		// ignored.
		if(inData != null && inData.mOtherData != null)
		{
			Dictionary<string, object> popUpData = inData.mOtherData as Dictionary<string, object>;
			if (popUpData != null && popUpData.ContainsKey("fbLoginClose"))
			{
				int shareFlag = System.Convert.ToInt32(popUpData["fbLoginClose"]);
				if(shareFlag == 1)
				{
					m_shareText.text = RYLocalizationManager.SharedInstance().getLocalizedString("share");
				}
			}
		}
	}

    public override void OnDialogueExitAnimationCompleted()
    {
        base.OnDialogueExitAnimationCompleted();
    }

	/// <summary>
	/// Steps through sprites 0, 1 and 2 every 0.08 seconds while isPlayBackAnimation is true.
	/// </summary>
	IEnumerator PlayBackAnimation()
	{
		int backImgSeq = 0;
		while(isPlayBackAnimation)
		{
			m_Bg_Up.sprite = m_BackScreenImg[backImgSeq];
			m_Bg_Down.sprite = m_BackScreenImg[backImgSeq];
			if(backImgSeq < 2)
				backImgSeq++;
			else
				backImgSeq = 0;

			yield return new WaitForSeconds(0.08f);
		}
	}

	void AnimateComingSoon(Vector3 pos)
	{
		// Runs only when no iTween is active on the flyer, so repeated calls during an animation
		// are dropped.
		if( iTween.Count(m_flyerText.gameObject) == 0 ) {
			m_flyerText.transform.position = pos;
			// The text rises 100 units over 1 second and fades from 1 to 0 over 1 second after a
			// 0.5-second delay, then returns to its start position.
			pos.y = pos.y + 100f;
			ColorTweenUpdate(1f);
			
			iTween.MoveTo(m_flyerText.gameObject, pos, 1);
			iTween.ValueTo(m_flyerText.gameObject, iTween.Hash("from",1,"to",0,"time",1f,"delay",0.5f,"onupdate","ColorTweenUpdate","onupdatetarget",this.gameObject,"oncomplete","ColorTweenComplete","oncompletetarget",this.gameObject));

		}
	}
	
	void ColorTweenUpdate(float val) 
	{
		// Sets white with the given alpha, which replaces any tint set elsewhere on the flyer.
		m_flyerText.color = new Color(1,1,1,val);
	}
	
	void ColorTweenComplete() 
	{
		m_flyerText.transform.position = m_initialFlyTextPos;
	}
       

}
