/*
 * Drives the settings dialog. When its entry animation starts, it fills localized labels and reads
 * the music, sound and notification flags from PlayerPrefs. It then picks the visible setting
 * buttons, sizes the panel for how many there are, and pops the buttons in from zero scale with
 * staggered tweens. SetUIElements rebuilds m_normalButtons, which the scaling, animation,
 * scroll-rect and back-button steps all share, so it must run before them. m_canTakeClick gates
 * most handlers: it is false until initialisation calls EnableRestoreLoading(false), and it drops
 * back to false while a restore is pending. Handlers either flip a stored flag and its sprite,
 * open another interface state, or start an asynchronous login, logout, restore or image download
 * whose callback updates the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using UnityEngine.Networking;
using System;
using UnityEngine.UI;
using DG.Tweening; 
using TMPro;


/// <summary>
/// Settings screen built on RYUserInterface; the base class calls the entry, exit, back and pop-up
/// overrides near the end of the class, and OnDialogueEntryAnimationStarted is where all state is
/// set up.
/// </summary>
public class RYUIScreenSettings : RYUserInterface
{
	#region Variable

    /// <summary>
    /// 设置界面按钮进入的父
    /// </summary>

    [SerializeField]
    RectTransform m_mainParent;

    /// <summary>
    /// 分享按钮
    /// </summary>
    [SerializeField]
    private GameObject m_socialObject; 

    /// <summary>
    /// Promotion icon; initialisation scales it to zero, and the download callback scales it back
    /// to one once the configured image has arrived.
    /// </summary>
    [SerializeField]
	private Image m_stareChefIconImage;

	[SerializeField]
	private TextMeshProUGUI m_buildNumber;

	[SerializeField]
	private TextMeshProUGUI m_buildName;

	[SerializeField]
	private TextMeshProUGUI m_serverName;

	/// <summary>
	/// Indexed by position: 0 is the music toggle, 1 the sound toggle and 2 a third button that
	/// initialisation hides, so the array needs at least three entries.
	/// </summary>
	[SerializeField]
    private Button[] m_musicButtons;

	/// <summary>
	/// Shown when the "isEnableNotification" preference is 1 (the default) and hidden when it is 0.
	/// </summary>
	[SerializeField]
	private GameObject m_notificationTick;

	/// <summary>
	/// Spinner used by EnableLoading while a social login or logout is in progress; m_fbHolder is
	/// hidden while it spins.
	/// </summary>
	[SerializeField]
	private GameObject m_loadingObj;

	/// <summary>
	/// Spinner used by EnableRestoreLoading; while it shows, the restore label is hidden and clicks
	/// are blocked.
	/// </summary>
	[SerializeField]
	private GameObject m_restoreloadingImage;

	[SerializeField]
	private GameObject m_fbHolder;

	[SerializeField]
	private Image m_gameCenterLogo;

	[SerializeField]
	private Sprite m_androidGPGSImage;

	[SerializeField]
	private Sprite m_iosGameCenterImage;

    /// <summary>
    /// On devices where RYUtilities.IsDeviceIPhoneX() is true, SetUIElements rewrites this rect's
    /// offsets.
    /// </summary>
    [SerializeField]
    private RectTransform mHighScoreBG; 

    [SerializeField]
    private RectTransform mSocialBG;

    [SerializeField]
    private RectTransform m_titleHolder;

    [SerializeField]
    private RectTransform m_musicBtnHolder;

    /// <summary>
    /// SetUIElements gives this rect a width of 866 and a height and y position chosen by the
    /// visible button count.
    /// </summary>
    [SerializeField]
    private RectTransform m_bgObject ;

    [SerializeField]
    private RectTransform m_scrollRect ;

    [SerializeField]
    private Image m_languageLogo;

    [SerializeField]
    private UnityEngine.UI.ScrollRect m_settingsScrollRect;

    /// <summary>
    /// Hidden and parked at y -300 when more than five buttons show, then reactivated after the
    /// entry animation by SetUpScrollRectFeature.
    /// </summary>
    [SerializeField]
    private RectTransform m_gridLayoutRect;


    /// <summary>
    /// /按钮 - 语言
    /// </summary>
    [SerializeField]
    private RectTransform m_langu_btn_1;

    /// <summary>
    /// 按钮 右上角消息推送
    /// </summary>
    [SerializeField]
    private RectTransform m_notif_btn_2;

    /// <summary>
    /// 按钮 脸书
    /// </summary>
    [SerializeField]
    private RectTransform m_fbook_btn_3;

    /// <summary>
    /// 按钮  游戏中心
    /// </summary>
    [SerializeField]
    private RectTransform m_gpgs_btn_4;

    /// <summary>
    /// /按钮 联系我们
    /// </summary>
    [SerializeField]
    private RectTransform m_contactus_btn_5;

    /// <summary>按钮 推荐朋友
    /// 按钮 分享游戏
    /// </summary>
    [SerializeField]
    private RectTransform m_referfriend_btn_6;

    /// <summary>
    /// 按钮 关于我们
    /// </summary>
    [SerializeField]
    private RectTransform m_about_btn_7;

    /// <summary>
    /// 按钮 订阅
    /// </summary>
    [SerializeField]
    private RectTransform m_subscription_btn_8;

    /// <summary>
    /// 按钮 订阅管理
    /// </summary>
    [SerializeField]
    private RectTransform m_sub_manage_btn_9;

    /// <summary>
    /// 按钮 恢复购买
    /// </summary>
    [SerializeField]
    private RectTransform m_restore_purchase_btn_10;


    #region 语言图标

    /// <summary>
    /// Sprites shown in m_languageLogo by SetUpLanguage, one per Languages value it handles.
    /// </summary>
    [Header("Language Icons")]
    [SerializeField]
    private Sprite m_English_icon;
    [SerializeField]
    private Sprite m_German_icon;
    [SerializeField]
    private Sprite m_Italian_icon;
    [SerializeField]
    private Sprite m_Spanish_icon;
    [SerializeField]
    private Sprite m_Frace_icon;
    [SerializeField]
    private Sprite m_Japanese_icon;
    [SerializeField]
    private Sprite m_Chinese_icon;
    [SerializeField]
    private Sprite m_Thai_icon;
    [SerializeField]
    private Sprite m_Korean_icon;
    [SerializeField]
    private Sprite m_SimplifiedChinese_icon;
    [SerializeField]
    private Sprite m_Portuguese_icon;
    [SerializeField]
    private Sprite m_Turkish_icon;
    #endregion


    #region 文本
    [Header("Localization_Text")]

    /// <summary>
    /// 文本 设置大标题
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_titleText;

    /// <summary>
    /// 文本 设置大标题
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_titleText1;
    /// <summary>
    /// 文本 右上角的推送关闭
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_notifications;
    /// <summary>
    /// /文本 语言
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_languages;
    /// <summary>
    /// /文本 脸书登录
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_saveGame;
    /// <summary>
    /// /文本 关于我们
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_aboutUs;
    /// <summary>
    /// 文本 音乐音效中的音乐
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_music;
    /// <summary>
    /// 文字 音乐音效中的音效
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_sounds;
    /// <summary>
    /// /文本 游戏中心
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_itunes;   
    /// <summary>
    /// /文本 谷歌连接
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_gpgsConnect;
    /// <summary>
    /// 文本 订阅
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_subscription;
    /// <summary>
    /// 文本 订阅管理
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_sub_manage_purchase;
    /// <summary>
    /// 文本 恢复购买
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_restore_purchase;
    /// <summary>
    /// 文本 右下角星厨房
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_moreGame;
    /// <summary>
    /// 文本 分享游戏
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_referFriendText;
    /// <summary>
    /// 文本 联系我们
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_contactUs;
    #endregion



   
    /// <summary>
    /// Filled from the "coming_soon" localization key in AssignStrings.
    /// </summary>
    private string m_comingSoon; 

    /// <summary>
    /// Badge holding the support mail count; UpdateSuppotCount hides it when the count is zero or
    /// less.
    /// </summary>
    [SerializeField]
    GameObject SupportButtonCountParent; 

    [SerializeField]
    TextMeshProUGUI SupportButtonCountText; 

    [SerializeField]
    GameObject mExclamationMarkOnReferFriendButton; 


    #region 非广告板块

    /// <summary>
    /// Mirrors whether m_loadingObj is spinning; save-game, about-us and back clicks are ignored
    /// while it is true.
    /// </summary>
    private bool m_isLoadingEnabled;

	private bool m_isSoundOn;

	private bool m_isMusicOn;

	/// <summary>
	/// Buttons to reveal for this opening, rebuilt from scratch on every SetUIElements call; its
	/// count drives the layout, animation and scroll behaviour.
	/// </summary>
	private List<RectTransform> m_normalButtons;

	/// <summary>
	/// Starts false, so gated handlers do nothing until EnableRestoreLoading(false) runs in
	/// InitializeScreen; a pending restore sets it false again.
	/// </summary>
	private bool m_canTakeClick;

	private bool m_canShowComingSoonText = true;

    #endregion





    #region 游戏推广



    /// <summary>
    /// Holds the configured image link once showMoreGamesPanel runs; the download callback only
    /// accepts a texture whose url equals this value.
    /// </summary>
    private string mMoreGamesImageLink =  "none"; 



    #endregion


    #region 更改包名


    /// <summary>
    /// Options for the package dropdown; OnDropDownClicked stores only the chosen index.
    /// </summary>
    private List<string> mDropDownList = new List<string>() { 
        "alsm_la",
        "alsm2_la",
        "bime_la",
        "dogo_la",
        "dueb",    
        "jome",
        "mibe",
        "misc",
        "wawi_la"
    }; 

    #endregion


    #endregion








    /// <summary>
    /// Runs each time the entry animation starts. SetUIElements must fill m_normalButtons before
    /// ScaleToZero and AnimateElements walk it, and ScaleToZero must come before AnimateElements so
    /// the tweens grow from zero.
    /// </summary>
    void InitializeScreen ()
	{
        Debug.Log("devlog--RYUIScreenSettings--InitializeScreen设置界面");
		MyAdvertisementManager.OnShowBannerAds(false);
		// The stored support mail count defaults to 0, which hides the badge.
		UpdateSuppotCount(PlayerPrefs.GetInt("CustomerSupportMailCount",0));
		// Hides the promotion icon until an image download completes, so it never shows stale or
		// empty art.
		m_stareChefIconImage.gameObject.transform.localScale = Vector3.zero;
		AssignStrings ();
		SetUpLanguage ();
		EnableLoading(false);
		// Besides hiding the restore spinner, this sets m_canTakeClick to true, which enables the
		// gated buttons.
		EnableRestoreLoading(false);
		SetUIElements ();
		CheckForFBButtons ();
		if (PlayerPrefs.GetInt ("isEnableNotification", 1) == 1) {
			m_notificationTick.SetActive (true);
		} else {
			m_notificationTick.SetActive (false);
		}
		m_buildNumber.text = string.Empty;
		m_serverName.text = string.Empty;
		m_buildName.text = string.Empty;
		// Any non-zero stored value counts as on, and a missing key defaults to 1, so music starts
		// enabled on first run.
		m_isMusicOn = PlayerPrefs.GetInt ("music_enabled", 1) != 0;

		if (m_isMusicOn == true) 
		{
			// Sprite index 0 shows the on state and index 1 the off state; the sound toggle uses
			// the same convention.
			m_musicButtons[0].image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[0];
		}
		else 
		{
			m_musicButtons[0].image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[1];
		}


		m_isSoundOn = PlayerPrefs.GetInt ("sound_enabled", 1) != 0;

		if (m_isSoundOn == true) 
		{
			m_musicButtons[1].image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[0];
		}
		else 
		{
			m_musicButtons[1].image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[1];
		}

		// With the third button hidden, the remaining two are spread symmetrically at x -150 and x
		// 150, keeping their y positions.
		m_musicButtons[2].gameObject.SetActive(false);
		m_musicButtons[0].transform.localPosition = new Vector3(-150 ,m_musicButtons[0].transform.localPosition.y , 0);
		m_musicButtons[1].transform.localPosition = new Vector3(150, m_musicButtons[1].transform.localPosition.y, 0);

        SetGPGSStatus ();
		ScaleToZero ();
		AnimateElements ();


        // Both branches hide m_socialObject; only the more-games branch starts the image download
        // and lifts the main parent by 132 units.
        if (RYConfigManager.SharedInstance().CanShowMoreGamesInSetting() == true)
        {
            m_socialObject.SetActive(false);
            showMoreGamesPanel();
            m_mainParent.localPosition = new Vector3(0, 132, 0);
        }
        else
        {
            m_socialObject.SetActive(false);
            m_mainParent.localPosition = new Vector3(0, 0, 0);
        }

        // Either reward count above zero marks the refer-a-friend button with an exclamation mark.
        if (RYReferralLinkManager.SharedInstance().GET_INSTALL_REWARD > 0 || RYReferralLinkManager.SharedInstance().GET_REFERRAL_REWARD > 0)
        {
            mExclamationMarkOnReferFriendButton.gameObject.SetActive(true);
            // A pending install or referral reward shows the exclamation mark, hides the same
            // panels and ends initialisation here.
            OnChinesization();
            return;
        }
        else
        {
            mExclamationMarkOnReferFriendButton.gameObject.SetActive(false);
        }

        OnChinesization(); 
    }


    /// <summary>
    /// Unsubscribes from the download event before the base exit logic, so a download finishing
    /// after the screen closes cannot reach this instance.
    /// </summary>
    public override void OnDialogueExitAnimationCompleted()
    {
        RYAnnouncementManager.Instance.AnnoucementImageDownloadComplete -= annoucementImageDownloadCompleted;
        base.OnDialogueExitAnimationCompleted();
    }



    /// <summary>
    /// An empty or null link from the config skips the download, and the promotion icon stays at
    /// zero scale.
    /// </summary>
    void showMoreGamesPanel ()
    {
       
        mMoreGamesImageLink = RYConfigManager.SharedInstance().GetMoreGamesImageLink(); 
        if (!string.IsNullOrEmpty(mMoreGamesImageLink))
        {
            // Removing the handler before adding it keeps exactly one subscription even when the
            // screen is opened many times.
            RYAnnouncementManager.Instance.AnnoucementImageDownloadComplete -= annoucementImageDownloadCompleted; 
            RYAnnouncementManager.Instance.AnnoucementImageDownloadComplete += annoucementImageDownloadCompleted;
            RYAnnouncementManager.Instance.DownloadAnnoucemntImage(mMoreGamesImageLink); 
        }
    }


    /// <summary>
    /// Shows the count in the badge when it is positive; for example, 3 shows "3", while 0 or a
    /// negative value hides the badge.
    /// </summary>
    public void UpdateSuppotCount(int count)
    {
        if (count > 0)
        {
            SupportButtonCountParent.SetActive(true); 
            SupportButtonCountText.text = count.ToString(); 
        }
        else
        {
            SupportButtonCountParent.SetActive(false); 
        }
    }



    /// <summary>
    /// Receives every announcement image download, so it acts only when the url matches the current
    /// link and a texture arrived. Any exception thrown here is swallowed.
    /// </summary>
    void annoucementImageDownloadCompleted(string url, Texture2D tex)
    {

        try
        {

            if (this.gameObject != null && mMoreGamesImageLink == url && tex != null)
            {
                // Clearing the override first means a failure in Sprite.Create leaves the base
                // sprite showing rather than an older override.
                m_stareChefIconImage.overrideSprite = null;
                // The sprite covers the whole texture, and the Vector3.zero pivot converts to
                // (0,0), the bottom-left corner.
                Sprite mSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector3.zero);
                m_stareChefIconImage.overrideSprite = mSprite; 
                m_stareChefIconImage.gameObject.transform.localScale = Vector3.one; 
            }
        }
        catch { }
    }



    /// <summary>
    /// Each label is refilled from the current language every time the screen opens, so a language
    /// change shows on the next opening.
    /// </summary>
    void AssignStrings ()
	{
		// Applies the title material before the text is set; the other labels keep their own
		// materials.
		RYLocalizationManager.SharedInstance().SetTextMat (m_titleText, FontMatType.eTitleMat);
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("settings");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("settings");
        m_notifications.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("notification");
		m_aboutUs.text = RYLocalizationManager.SharedInstance().getLocalizedString("about_us");
		m_music.text = RYLocalizationManager.SharedInstance().getLocalizedString("music");
		m_sounds.text = RYLocalizationManager.SharedInstance().getLocalizedString("sounds");
		m_itunes.text = RYLocalizationManager.SharedInstance().getLocalizedString("itunes");
        m_comingSoon = RYLocalizationManager.SharedInstance().getLocalizedString("coming_soon");
        m_subscription.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription"); 
        m_sub_manage_purchase.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_manage"); 
        m_restore_purchase.text = RYLocalizationManager.SharedInstance().getLocalizedString("restore_purchase");
        m_moreGame.text =  RYLocalizationManager.SharedInstance().getLocalizedString("more_game");
        m_referFriendText.text = RYLocalizationManager.SharedInstance().getLocalizedString("refer_friend_header_refer"); 
        m_contactUs.text = RYLocalizationManager.SharedInstance().getLocalizedString("contact_us_title"); 
    }

    /// <summary>
    /// Refreshes the font asset of nine labels, for example after a language change swaps fonts.
    /// </summary>
    void UpdateFontAsset()
    {
        m_titleText.UpdateFontAsset(); 
        m_titleText1.UpdateFontAsset();
        m_notifications.UpdateFontAsset();
        m_aboutUs.UpdateFontAsset();
        m_music.UpdateFontAsset();
        m_sounds.UpdateFontAsset();
        m_itunes.UpdateFontAsset();
        m_referFriendText.UpdateFontAsset();
        m_contactUs.UpdateFontAsset();


    }



    /// <summary>
    /// Shows the current language's name in its own script along with its icon; for a language not
    /// listed, the label and icon keep their previous values.
    /// </summary>
    void SetUpLanguage ()
	{
		switch (RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE) {
		case Languages.eEnglish:
			m_languages.text = "ENGLISH";
			m_languageLogo.sprite = m_English_icon;
			break;
		case Languages.eGerman:
			m_languages.text = "DEUTSCHE";
			m_languageLogo.sprite = m_German_icon;
			break;
		case Languages.eItalian:
			m_languages.text = "ITALIANO";
			m_languageLogo.sprite = m_Italian_icon;
			break;
		case Languages.eSpanish:
			m_languages.text = "ESPAÑOL";
			m_languageLogo.sprite = m_Spanish_icon;
			break;
		case Languages.eFrench:
			m_languages.text = "FRANÇAIS";
			m_languageLogo.sprite = m_Frace_icon;
			break;
		case Languages.eJapanese:
			m_languages.text = "日本語";
			m_languageLogo.sprite = m_Japanese_icon;
			break;
		case Languages.eChinese:
			m_languages.text = "中文";
			m_languageLogo.sprite = m_Chinese_icon;
			break;
		case Languages.eThai:
			m_languages.text = "ไทย";
			m_languageLogo.sprite = m_Thai_icon;
			break;
		case Languages.eKorean:
			m_languages.text = "한국어";
			m_languageLogo.sprite = m_Korean_icon;    
			break;
		case Languages.eSimplifiedChinese:
			m_languages.text = "简体中文";
			m_languageLogo.sprite = m_SimplifiedChinese_icon;
			break;
		case Languages.ePortuguese:
			m_languages.text = "PORTUGUÊS";
			m_languageLogo.sprite = m_Portuguese_icon;
			break;
		case Languages.eTurkish:
			m_languages.text = "TÜRK";
			m_languageLogo.sprite = m_Turkish_icon;
			break;
		default:
			break;
		}
	}


    /// <summary>
    /// Hides all ten buttons, re-adds the ones this configuration allows, then sizes and positions
    /// the panel to fit them. When isFromPopUpCLose is true the grid is left as it is, because the
    /// screen is already on display.
    /// </summary>
    void SetUIElements (bool isFromPopUpCLose = false)
	{
		m_langu_btn_1.gameObject.SetActive (false);
        m_notif_btn_2.gameObject.SetActive(false); 
		m_fbook_btn_3.gameObject.SetActive (false);
		m_gpgs_btn_4.gameObject.SetActive (false);
		m_contactus_btn_5.gameObject.SetActive (false);
		m_referfriend_btn_6.gameObject.SetActive (false);
		m_about_btn_7.gameObject.SetActive (false);
        m_subscription_btn_8.gameObject.SetActive (false);
        m_sub_manage_btn_9.gameObject.SetActive(false);
        m_restore_purchase_btn_10.gameObject.SetActive (false);

		// A new list is made here, so entries from an earlier opening never carry over.
		m_normalButtons = new List<RectTransform>();
        if (RYUtilities.IsDeviceIPhoneX())
        {
            // Fixed offsets and a 1.1 scale used on devices where IsDeviceIPhoneX is true; other
            // devices keep the offsets set in the scene.
            mHighScoreBG.offsetMax = new Vector2(311, -432); 
            mHighScoreBG.offsetMin = new Vector2(-311, -522);
            mSocialBG.offsetMax = new Vector2(490, -570);
            mSocialBG.offsetMin = new Vector2(-490, -820);
            mSocialBG.localScale = new Vector2(1.1f, 1.1f); 
        }

        // Six buttons are always added, so the count here is 6, with a seventh for subscriptions
        // and an eighth for managing an active subscription.
        m_normalButtons.Add (m_langu_btn_1);
		m_notif_btn_2.gameObject.SetActive (false);
		m_normalButtons.Add (m_fbook_btn_3);
		m_normalButtons.Add (m_gpgs_btn_4);
		m_normalButtons.Add (m_contactus_btn_5);
		m_normalButtons.Add (m_referfriend_btn_6);
		m_normalButtons.Add (m_about_btn_7);

            // The manage button is added only when the subscription button is allowed and a
            // subscription is active.
            if (RYConfigManager.SharedInstance().CanAllowSubscriptionIconInSettings() == true)
            {
                 m_normalButtons.Add(m_subscription_btn_8);
                 if (RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE)
                 {
                    m_normalButtons.Add(m_sub_manage_btn_9);
                 }
            }


        

        // Restore purchase and notification are never added, so they stay hidden after the reset
        // above.
        int m_numberOfButtons = m_normalButtons.Count;

        float bgHeightDelta, bgYPos, titleYPos, musicYPos;
        Vector2 scrollRectInfo;
        // Maps the count to the background height (bgYPos), background y (bgHeightDelta), scroll
        // rect y and height (scrollRectInfo.x and .y), and the title and music row y. For example,
        // 7 buttons take the default case: background 866 by 1317 at y -66, scroll rect 825 by 776
        // at y -223, title at 493 and music row at 301.
        switch (m_numberOfButtons)
		{
		case 2:

            bgHeightDelta = -27f;
            bgYPos = 842;
            titleYPos = 338;
            scrollRectInfo = new Vector2(-187, 363);
            musicYPos = 146;
			break;
		case 3:

            bgHeightDelta = -40f;
            bgYPos = 996;
            titleYPos = 408;
            scrollRectInfo = new Vector2(-193, 524);
            musicYPos = 216;

			break;
		case 4:

            bgHeightDelta = -35f;
            bgYPos = 1175f;
            titleYPos = 493f;
            scrollRectInfo = new Vector2(-185, 700);
            musicYPos = 301f;
			break;
		case 5:

            bgHeightDelta = -30f;
            bgYPos = 1337f;
            titleYPos = 578f;
            scrollRectInfo = new Vector2(-185, 876);
            musicYPos = 386f;
			break;

		default:

            bgHeightDelta = -66;
            bgYPos = 1317f;
            titleYPos = 493f;
            scrollRectInfo = new Vector2(-223, 776);
            musicYPos = 301f;

			break;
		}
        // Despite its name, bgYPos becomes the background height, and bgHeightDelta becomes its y
        // position two steps later.
        m_bgObject.sizeDelta = new Vector2(866, bgYPos);
        m_scrollRect.sizeDelta = new Vector2(825, scrollRectInfo.y);

        // localPosition returns a copy, so y is changed on the copy and written back; the same
        // pattern repeats for each rect below.
        Vector3 positionVector = m_bgObject.localPosition;
        positionVector.y = bgHeightDelta;
        m_bgObject.localPosition = positionVector;

        positionVector = m_scrollRect.localPosition;
        positionVector.y = scrollRectInfo.x;
        m_scrollRect.localPosition = positionVector; 

        positionVector = m_titleHolder.localPosition;
        positionVector.y = titleYPos;
        m_titleHolder.localPosition = positionVector; 

        positionVector = m_musicBtnHolder.localPosition;
        positionVector.y = musicYPos;
        m_musicBtnHolder.localPosition = positionVector;

        // Only the buttons in the list are shown again; the rest stay hidden from the reset at the
        // top.
        for ( int i = 0 ; i < m_numberOfButtons; i++ ) {
					m_normalButtons [i].gameObject.SetActive (true);
		}

        // With more than five buttons, scrolling and the grid stay off during the entry animation;
        // SetUpScrollRectFeature turns them on when the animation completes.
        if (m_numberOfButtons > 5 && !isFromPopUpCLose)
        {

			m_settingsScrollRect.enabled = false;
			m_gridLayoutRect.gameObject.SetActive (false);
			m_gridLayoutRect.localPosition = new Vector3(0, -300 , 0);
		} 
		else 
		{
			// On low-end devices with five or fewer buttons, the grid is also hidden until the
			// entry animation ends.
			if (RYUtilities.IS_LOW_END == true && !isFromPopUpCLose)
			{
				m_gridLayoutRect.gameObject.SetActive (false);
			}
		}
	}


	/// <summary>
	/// The scroll rect is set up before the base completion logic runs, which reveals the grid
	/// hidden during entry.
	/// </summary>
	public override void OnDialogueEntryAnimationCompleted ()
	{
		SetUpScrollRectFeature ();
		base.OnDialogueEntryAnimationCompleted (); 
	}

	/// <summary>
	/// Always reactivates the grid; scrolling is enabled only when more than five buttons exist,
	/// and in that case the grid is reset to y -300 first.
	/// </summary>
	void SetUpScrollRectFeature ()
	{
		if (m_normalButtons.Count > 5) 
		{
			m_settingsScrollRect.enabled = true;
			m_gridLayoutRect.localPosition = new Vector3(0, -300, 0);
			m_gridLayoutRect.gameObject.SetActive (true);
		} 
		else 
		{
			m_settingsScrollRect.enabled = false;
			m_gridLayoutRect.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Uses the "connect" key when not logged in and "logout" when logged in; the logo is set to
	/// the Android sprite in both cases.
	/// </summary>
	void SetGPGSStatus()
	{
		//setting game center 
		string status = RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() == false ? "connect" : "logout";
		m_gpgsConnect.text = RYLocalizationManager.SharedInstance().getLocalizedString(status);
		m_gameCenterLogo.sprite = m_androidGPGSImage;
	}


	/// <summary>
	/// The label reads as a logout action while the social account is logged in, and as save game
	/// otherwise.
	/// </summary>
	void CheckForFBButtons ()
	{
		if (RYFacebookManager.SharedInstance ().IS_FB_LOGGEDIN == true) {
			m_saveGame.text = RYLocalizationManager.SharedInstance().getLocalizedString("logout");
		} else {
			m_saveGame.text = RYLocalizationManager.SharedInstance().getLocalizedString("save_game");
		}
	}



    //开始按钮大小是0
	void ScaleToZero ()
	{
		// Every music button, including the hidden third one, is zeroed; AnimateElements grows
		// only the first two back.
		for (int i = 0; i < m_musicButtons.Length; i++)
		{
			m_musicButtons[i].transform.localScale = Vector3.zero;
		}
		for (int i = 0; i < m_normalButtons.Count; i++)
		{
			m_normalButtons[i].localScale = Vector3.zero;
		}
	}
   
    /// <summary>
    /// Delays accumulate 0.05 s per tweened element, starting from 0.1 s. With three music buttons,
    /// the first two start at 0.15 s and 0.2 s, and any tweened normal buttons would continue at
    /// 0.25 s, 0.3 s and so on.
    /// </summary>
    void AnimateElements ()
    {
        float delay = 0.1f;
        int numOfTop = m_musicButtons.Length;
        int numOfNormal = m_normalButtons.Count; 

		// Excludes the last music button, the one initialisation hides, so it stays at zero scale.
		numOfTop = m_musicButtons.Length - 1;

		for (int i = 0; i < numOfTop; i++) 
        {
            delay += 0.05f;
            m_musicButtons[i].transform.DOScale(Vector3.one, 0.2f).SetDelay(delay).SetEase(Ease.OutBack);
        }




		for (int i = 0; i < numOfNormal; i++) 
		{
			// With more than five buttons, they jump straight to full size instead of tweening,
			// because the grid holding them is hidden during entry anyway.
			if (numOfNormal > 5) 
			{
				m_normalButtons[i].localScale = Vector3.one;
			} 
			else 
			{
				delay += 0.05f;

				m_normalButtons[i].DOScale (Vector3.one, 0.2f).SetDelay (delay).SetEase (Ease.OutBack);
			}
		}
    }

	//language
	public void OnClickLangauges ()
	{
		if (m_canTakeClick == false) {
			return;
		}
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f ) ;
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.Language );
	}

	//onclick notification
	public void OnClickNotification ()
	{

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f );
		// Flips the stored flag, which defaults to 1 (on), and the tick together, so both always
		// agree.
		if (PlayerPrefs.GetInt ("isEnableNotification", 1) == 1) {
			m_notificationTick.SetActive (false);
			PlayerPrefs.SetInt ("isEnableNotification", 0);
		} else {
			m_notificationTick.SetActive (true);
			PlayerPrefs.SetInt ("isEnableNotification", 1);
		}
	}

	//onclick refer a friend
	public void OnClickReferAFriend ()
	{
		if (m_canTakeClick == false) {
			return;
		}
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ReferAFriend );
    }


	#region Cheif upgrade music Test
    public void ClickedOnSwitchChefUpgradeMusic()
    {

    }

    #endregion


    #region OnClickHelpShift

    /// <summary>
    /// 点击帮助中心
    /// </summary>
    public void OnClickSupportButton()
    {
        if (m_canTakeClick == false)
        {
            return;
        }
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
        RYHelpShiftManager.SharedInstance().OnClickHelpButton();
    }


    #endregion

    #region SetUpFB

    /// <summary>
    /// Starts the spinner first, so repeated taps are ignored through m_isLoadingEnabled. Logout
    /// clears it in its callback; the login pop-up path relies on OnPopUpClosed to clear it.
    /// </summary>
    public void OnClickSaveGame ()
	{
		if (m_canTakeClick == false) {
			return ;
		}
		if (m_isLoadingEnabled == false ) {
			EnableLoading (true);
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f );
			if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN == true) {
				// After logout the label switches back to save game, and the logged-out state is
				// passed to the event manager and to the custom user detail "fb_loggedin".
				RYFacebookManager.SharedInstance ().FacebookLogout (delegate (bool resp) {
					EnableLoading(false);
					CheckForFBButtons();
					GameEventManager.Instance.OnEventFacebookLogin(false);
					RYRobinHoodEventManager.SharedInstance().SendCustomUserDetail("fb_loggedin", false);
            });
			} else {
				// Opens the login dialog with argument 1; the spinner keeps running until that
				// pop-up closes.
				RYUserInterfaceManager.SharedInstance ().DisplayUserInterface (UserInterfaceStates.FBLoginLevelMap, 1);
			}
		}
	}

	#endregion

	#region GPGS
	//open gpgs
	public void OnClickGPGS ()
	{
        if (m_canTakeClick == false)
        {
            return;
        }
        // Logout updates the label at once. Login updates it only on success, after running the
        // achievement check, so a failed login leaves the label unchanged.
        if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn ()) {
			RYGameCenterManager.SharedInstance ().LogOut ();
			SetGPGSStatus ();
		} else {
			RYGameCenterManager.SharedInstance().LoginToGameCenter (delegate (bool sucess) {
				if (sucess == true) {
					RYAchievementManager.SharedInstance().AchievementCheckForAllAchivements();
					SetGPGSStatus ();
				}
			}, true );
		}
	}

	#endregion

	#region Loading
	/// <summary>
	/// DOKill stops any rotation already running, so repeated calls never stack tweens. When
	/// enabled, the spinner turns -360 degrees relative to its current angle each second and loops
	/// forever (-1).
	/// </summary>
	private void EnableLoading (bool enable)
	{
		m_isLoadingEnabled = enable;
		m_loadingObj.SetActive (enable);
		m_fbHolder.SetActive (!enable);
		m_loadingObj.transform.DOKill ();
		if (enable == true) {

			m_loadingObj.transform.DORotate (new Vector3 (0f, 0f, -360), 1f).SetRelative ().SetLoops(-1);
		}
	}
	#endregion

	#region AboubUs
	/// <summary>
	/// Ignored while the social login spinner is running, as well as when clicks are blocked.
	/// </summary>
	public void OnClickAboutUS ()
	{
		if (m_canTakeClick == false) {
			return;
		}
		if (m_isLoadingEnabled == false ) {
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f );
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AboutUsScreen );
		}
	}

	#endregion
	#region subscription
	public void OnClickSubscription ()
	{
		if (m_canTakeClick == false) {
			return;
		}
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionAllScreen );
	}
	public void OnClickManageSubscription ()
	{
		if (m_canTakeClick == false) {
			return;
		}
		// Opens the store's subscription management page in an external app or browser.
		Application.OpenURL ("https://play.google.com/store/account/subscriptions");
	}
	/// <summary>
	/// Restores purchases, then rebuilds the subscription from the restored data. Each outcome
	/// (success, nothing to restore, failure) shows one dialog and clears the spinner, which lets
	/// clicks through again.
	/// </summary>
	public void OnClickRestorePurchase ()
	{
		if (m_canTakeClick == false) {
			return;
		}
		EnableRestoreLoading (true);
		Debug.Log ("Settings_Restore_1");
		RYInAppManager.SharedInstance().RestorePurchases(delegate (bool response) {
			Debug.Log ("Settings_Restore_2");
			if (response == true) {
				Debug.Log ("Settings_Restore_3");
				RYSubscriptionManager.SharedInstance().SetupSubscriptionFromPreviousDevice(delegate (bool results) {
					Debug.Log ("Settings_Restore_4");
					if (results == true) {
						DisplayRestoreSucess ();
					} else {
						DisplayNothigToRestore ();
					}
					EnableRestoreLoading (false);
				});
			} else {
				DisplayRestoreFailue ();
				EnableRestoreLoading (false);
			}
		});
	}

	void EnableRestoreLoading (bool enableStatus)
	{
		// Blocks every gated handler, and the back button, for as long as the restore spinner
		// shows.
		m_canTakeClick = !enableStatus;
		m_restoreloadingImage.SetActive (enableStatus);
		m_restore_purchase.gameObject.SetActive (!enableStatus);
		m_restoreloadingImage.transform.DOKill ();
		if (enableStatus == true) {
			m_restoreloadingImage.transform.DORotate (new Vector3 (0f, 0f, -360), 1f).SetRelative ().SetLoops(-1);
		}
	}

	/// <summary>
	/// The dialog receives localization keys for title and description, plus an animation name.
	/// </summary>
	void DisplayRestoreSucess ()
	{
		Dictionary<string, object> dict = new Dictionary<string, object> ();
		dict ["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
		dict ["title"] = "sub_restore_success_title";
		dict ["desc"] = "sub_restore_success_desc";
		dict ["bob_animation_name"] = "encouraging";
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01, false, 0f, 1f, 1f );
	}

	void DisplayRestoreFailue ()
	{
		Dictionary<string, object> dict = new Dictionary<string, object> ();
		dict ["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
		dict ["title"] = "sub_restore_failue_title";
		dict ["desc"] = "sub_restore_failue_desc";
		dict ["bob_animation_name"] = "sad";
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01, false, 0f, 1f, 1f );
	}

	void DisplayNothigToRestore ()
	{
		Dictionary<string, object> dict = new Dictionary<string, object> ();
		dict ["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
		dict ["title"] = "sub_restore_nothig_title";
		dict ["desc"] = "sub_restore_nothig_desc";
		dict ["bob_animation_name"] = "encouraging";
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01, false, 0f, 1f, 1f );
	}



	#endregion
	#region Music
	/// <summary>
	/// Reads the stored flag again instead of trusting m_isSoundOn, so the toggle stays correct
	/// even if the preference changed elsewhere. Only the flag and the sprite change here.
	/// </summary>
	public void OnClickSound ()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f );
		m_isSoundOn = PlayerPrefs.GetInt ("sound_enabled", 1) != 0;
		if (m_isSoundOn == true) {
			m_musicButtons[1].image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[1];
			m_isSoundOn = false;
			PlayerPrefs.SetInt ("sound_enabled", 0);
		} else {
			m_musicButtons[1].image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[0];
			m_isSoundOn = true;
			PlayerPrefs.SetInt ("sound_enabled", 1);
		}
	}
	/// <summary>
	/// Clears the build and server labels, then toggles music. Turning it off stops all background
	/// music; turning it on starts the level map track with the arguments shown.
	/// </summary>
	public void OnClickMusic ()
	{
		test();
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f );
		m_isMusicOn = PlayerPrefs.GetInt ("music_enabled", 1) != 0;
		if (m_isMusicOn == true) {
			RYSoundManager.SharedInstance().StopAllBGMusic();
			m_musicButtons[0].image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[1];
			m_isMusicOn = false;
			PlayerPrefs.SetInt ("music_enabled", 0);
		} else {
			m_musicButtons[0].image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[0];
			m_isMusicOn = true;
			PlayerPrefs.SetInt ("music_enabled", 1);

            RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0f, 0.6f);

        }
	}

    #endregion
    #region iTunes
    public void OnClickItunes ()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f );
    }
    #endregion
    #region more games


	/// <summary>
	/// Opens the configured redirect link only when it is not empty, but logs the promotion
	/// interaction and plays the tap sound in either case.
	/// </summary>
	public void OnClickStarChefButton ()
	{
		if (m_canTakeClick == false) {
			return;
		}

		string url = RYConfigManager.SharedInstance().GetMoreGamesReDirectLink(); //cmt配置文件里面MoreGamesReDirectLink的数据
		if (!string.IsNullOrEmpty(url)) 
		{
			Application.OpenURL(url);
		}
        RYAnalyticsEventManager.SharedInstance().Ads_Interaction (AdsType.ePromotionGames, AdsDisplayArea.eSettingsScreen); 
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f );
	}
	#endregion

	#region RYUserInterface

    /// <summary>
    /// 底层会调用的初始化
    /// </summary>
	public override void OnDialogueEntryAnimationStarted ()
	{
		// Closes any open tutorials before the screen builds itself, then runs the full
		// initialisation before the base entry logic.
		RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();

        InitializeScreen();
		base.OnDialogueEntryAnimationStarted ();

	}

	/// <summary>
	/// 底层会通过callback调用的返回
	/// </summary>
	public override void OnBackButtonClick ()//返回键
	{
		// Ignored while either spinner is active; the banner is hidden only after the base handles
		// the back action.
		if (m_isLoadingEnabled == false  && m_canTakeClick == true) {
			Debug.Log("devlog--设置界面返回"); 
			base.OnBackButtonClick ();
			MyAdvertisementManager.OnHideBannerAds();
		}
	}

	/// <summary>
	/// Clears the login spinner and rebuilds the buttons without hiding the grid. A data dictionary
	/// with "shouldClose" equal to 1 closes this screen as well. If that key is absent,
	/// "fbLoginClose" equal to 1 refreshes the social label instead.
	/// </summary>
	public override void OnPopUpClosed (UserInterfaceCommunicationData inData)
	{
		EnableLoading (false);
		base.OnPopUpClosed (inData);
		if (inData != null) {
			SetUIElements (true);
			if (inData.mOtherData != null) {
				// Values are read with Convert.ToInt32, so an int, long or numeric string equal to
				// 1 all match.
				Dictionary<string, object> temp = inData.mOtherData as Dictionary<string, object>;
				if (temp.ContainsKey("shouldClose") == true) {
					if (System.Convert.ToInt32(temp ["shouldClose"]) == 1) {
						StartCoroutine(popcloseAction());
						return;
					}
				}else if (temp.ContainsKey("fbLoginClose") == true) {
					if (System.Convert.ToInt32(temp ["fbLoginClose"]) == 1) {
						CheckForFBButtons();
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Waits until the interface manager's UI_ANIMATION_STATUS turns true, so closing does not
	/// begin while a transition is running; the back-button checks still apply afterwards.
	/// </summary>
	IEnumerator popcloseAction()
	{
		yield return new WaitUntil(() => RYUserInterfaceManager.SharedInstance().UI_ANIMATION_STATUS );
		OnBackButtonClick ();
	}


	#endregion
    #region OnClickMusicCustom
    /// <summary>
    /// /点击自定义音乐
    /// </summary>
    /// <param name="val"></param>
    public void OnClickMusicCustom(int val)
    {
 
    }


    #endregion

    #region 包名切换

    /// <summary>
    /// 点击切换包  文字变更
    /// </summary>
    /// <param name="target"></param>
    public void OnDropDownClicked(Dropdown target)
    { 
        // Stores only the dropdown's selected index under "dropdown"; nothing else is changed
        // here.
        PlayerPrefs.SetInt("dropdown", target.value); 
    }

    #endregion



    #region 版本号builder 和serveredr 隐藏
    /// <summary>
    /// Blanks the build number and server labels; the build name label is not touched here.
    /// </summary>
    void test()
    {
        m_buildNumber.text = string.Empty;
        m_serverName.text = string.Empty;
    }
    #endregion



    #region 汉化
    /// <summary>
    /// Hides the high score background, the social panel and the settings scroll panel, and zeroes
    /// their scales, so later animations cannot show them. Find expects the child path
    /// "ParentObj/Settings_ScrolRectPanel" to exist under this object.
    /// </summary>
    void OnChinesization()
    {
        #region 隐藏的按钮 - start
        mHighScoreBG.gameObject.SetActive(false);
        m_socialObject.gameObject.SetActive(false);
        m_socialObject.transform.localScale = Vector3.zero;
        mHighScoreBG.transform.localScale = Vector3.zero;
  
        transform.Find("ParentObj/Settings_ScrolRectPanel").gameObject.SetActive(false);
        transform.Find("ParentObj/Settings_ScrolRectPanel").localScale = Vector3.zero; 
        #endregion
    }
    #endregion
}
