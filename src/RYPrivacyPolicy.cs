/*
 * Fills the consent panel's text and opens the policy and terms pages. Start sets the four labels
 * from localized strings and hooks the two buttons to handlers that open external pages through
 * Application.OpenURL.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class RYPrivacyPolicy : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI m_privacyPolicy;
    [SerializeField] private TextMeshProUGUI m_termsOfService;
    [SerializeField] private Button m_privacyPolicyBtn;
    [SerializeField] private Button m_termsOfServiceBtn;
    [SerializeField] private TextMeshProUGUI m_desc;
    [SerializeField] private TextMeshProUGUI m_confirmText;

    void Start()
    {
        AssignLocalisedStrings();
        // Listeners are added in Start, so the buttons do nothing before this object's first Start
        // runs.
        m_privacyPolicyBtn.onClick.AddListener(OnClickPrivacyPolicy);
        m_termsOfServiceBtn.onClick.AddListener(OnClickTermsOfService);
        Debug.Log("dev--RYPrivacyPolicy--Start");
    }

    void AssignLocalisedStrings()
    {
        string textLocalised = RYLocalizationManager.SharedInstance().getLocalizedString("privacy_policy");
        // A lookup that returns the key itself is treated as missing, so the English fallback text
        // is shown instead.
        textLocalised = string.Equals(textLocalised, "privacy_policy") ? "PRIVACY POLICY" : textLocalised;
        m_privacyPolicy.text = textLocalised;
        // Switching the label off and on after setting its text runs its disable and enable
        // callbacks.
        m_privacyPolicy.gameObject.SetActive(false);
        m_privacyPolicy.gameObject.SetActive(true);

        textLocalised = RYLocalizationManager.SharedInstance().getLocalizedString("terms_of_service");
        textLocalised = string.Equals(textLocalised, "terms_of_service") ? "TERMS OF SERVICE" : textLocalised;
        m_termsOfService.text = textLocalised;
        m_termsOfService.gameObject.SetActive(false);
        m_termsOfService.gameObject.SetActive(true);

        textLocalised = RYLocalizationManager.SharedInstance().getLocalizedString("terms_acception_text");
        textLocalised = string.Equals(textLocalised, "terms_acception_text")
            ? "I have read and accept the privacy policy and terms of service"
            : textLocalised;
        m_desc.text = textLocalised;
        textLocalised = RYLocalizationManager.SharedInstance().getLocalizedString("confirm");
        textLocalised = string.Equals(textLocalised, "confirm") ? "CONFIRM" : textLocalised;
        m_confirmText.text = textLocalised;
    }

    public void OnClickPrivacyPolicy()
    {
        Debug.Log("dev--RYPrivacyPolicy--OnClickTermsOfService");
        // Hands the address to the platform's default handler, typically the browser.
        Application.OpenURL("https://www.studio.example/privacypolicy.html");
    }

    public void OnClickTermsOfService()
    {
        Debug.Log("dev--RYPrivacyPolicy--OnClickTermsOfService");
        Application.OpenURL("https://www.studio.example/termsofservice.html");
    }
}
