/*
 * Fills the about screen's labels with localized strings when it starts, and opens the privacy
 * policy page when its button is tapped. Start hides the cutscene text panel, applies the title
 * font material to the main title, and builds the version label from the localized word plus a
 * fixed version number.
 */
using UnityEngine;
using Almevia.UserInterface;
using TMPro;
using Almevia;
public class RYUIScreenAboutUs : RYUserInterface
{
    [SerializeField]
    TextMeshProUGUI m_versionText;
    [Header("Localization_Text")]
    [SerializeField]
    private TextMeshProUGUI m_titleText;
    [SerializeField]
    private TextMeshProUGUI m_titleText1;
    [SerializeField]
    private TextMeshProUGUI m_privacyPolicyText;
    [SerializeField]
    private TextMeshProUGUI m_copyrightText;
    [SerializeField]
    private TextMeshProUGUI m_musicByText;

    private string m_versionString;
    Vector3 m_initialFlyTextPos;

    //CutsceneText
    [SerializeField]
    GameObject m_cutsceneStringPanel;
    [SerializeField]
    TextMeshProUGUI m_text_1;
    [SerializeField]
    TextMeshProUGUI m_text_2;
    [SerializeField]
    TextMeshProUGUI m_text_3;
    [SerializeField]
    TextMeshProUGUI m_text_4;
    [SerializeField]
    TextMeshProUGUI m_text_5;
    [SerializeField]
    TextMeshProUGUI m_text_6;

    bool m_isLocalisationScreenShot; 
	// Use this for initialization
	void Start ()
    {
        m_cutsceneStringPanel.SetActive(false);
        m_isLocalisationScreenShot = false;
        // Only the first title label gets the title material; the second label gets the same
        // string but keeps the material set on it in the scene.
        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("about_us");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("about_us");
        m_privacyPolicyText.text = RYLocalizationManager.SharedInstance().getLocalizedString("privacy_policy");
        m_copyrightText.text = RYLocalizationManager.SharedInstance().getLocalizedString("copyright");
        m_musicByText.text = RYLocalizationManager.SharedInstance().getLocalizedString("musicBy");
        // The localized prefix is kept in a field, and the version label is this prefix, a space
        // and the number written on the next line.
        m_versionString= RYLocalizationManager.SharedInstance().getLocalizedString("version");
        m_versionText.text = m_versionString + " 1.8.2";
    }

    #region button_handlers
    public void OnClickPrivacyPolicy()
    {
        // The tap sound is started before the page is handed to the platform to open outside the
        // game.
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        Application.OpenURL("http://www.studio.example/privacypolicy.html");
    }
    #endregion
}
