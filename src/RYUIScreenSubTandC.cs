/*
 * Shows the subscription terms and conditions in a dialog, with a purchase mode where the agree
 * button stays greyed until the user scrolls through the text. UpdateDetails reads the mode from
 * the caller's data and clears the shared acceptance flag. The entry animation then fills the
 * localized labels, builds one Text per terms entry and sets the button state. A delayed coroutine
 * reveals the list. In purchase mode, Continue either plays the flyer text animation or sets
 * acceptance on RYSubscriptionManager before closing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;

public class RYUIScreenSubTandC : RYUserInterface
{
    [SerializeField]
    private TextMeshProUGUI m_titleText;
    [SerializeField]
    private TextMeshProUGUI m_titleText1;
    [SerializeField]
    private TextMeshProUGUI m_continue;
    [SerializeField]
    private Text m_tandcText;
    [SerializeField]
    private Transform m_textsParent;
    [SerializeField]
    private GameObject m_closeButton; 
    [SerializeField]
    private RYVariableGridLayoutGroup m_textsParentLayoutGroup;
    [SerializeField]
    private CanvasGroup m_textsParentCanvasGroup;
    [SerializeField]
    private Scrollbar m_scroolbar;
    [SerializeField]
    private Button m_agreeButton;
    [SerializeField]
    private Material m_grayScaleMaterial;
    [SerializeField]
    private RectTransform m_gridLayoutRect;
    [SerializeField]
    private TextMeshProUGUI m_flyerText;
    [SerializeField]
    private TextMeshProUGUI m_termsOfUse;
    [SerializeField]
    private TextMeshProUGUI m_privacyPolicy;

    bool m_isForPurchase;
    bool m_canEnableAgreeButton;
    bool m_isScrollingStarted;
    bool m_isButtonActivated;
    Vector3 m_initialFlyTextPos;

    bool m_tweenPlaying;

    /// <summary>
    /// Copies of m_tandcText made for terms entries after the first, kept so the next opening can
    /// destroy them.
    /// </summary>
    List<Text> m_clonedTexts = new List<Text>();

    public override void UpdateDetails(object data)
    {

        // Per-opening state is reset here, so acceptance is only true after a fresh Continue press
        // in purchase mode.
        m_isForPurchase = false;
        m_isScrollingStarted = false;
        RYSubscriptionManager.SharedInstance().IS_TERMSCONDITIONS_ACEPTED = false;

        if (data != null)
        {
            var userData = data as UserInterfaceCommunicationData;

            if (userData.mOtherData != null)
            {
                var dic = userData.mOtherData as Dictionary<string, object>;
                if (dic.ContainsKey("for_purchase"))
                {
                    // Convert.ToBoolean accepts a bool or a string such as "true"; without the key
                    // the dialog opens in non-purchase mode.
                    m_isForPurchase = System.Convert.ToBoolean(dic["for_purchase"]);
                }
            }
        }

        base.UpdateDetails(data);
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        // The list and flyer text stay invisible, with layout off, until DelayedCallForRest runs.
        m_canEnableAgreeButton = false;
        m_textsParentLayoutGroup.enabled = false;
        m_tweenPlaying = false;
        m_textsParentCanvasGroup.alpha = 0;
        ColorTweenUpdate(0);
        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
        m_titleText.text =  RYLocalizationManager.SharedInstance().getLocalizedString("sub_t_and_c_title");
        m_titleText1.text =  RYLocalizationManager.SharedInstance().getLocalizedString("sub_t_and_c_title");

        if (m_isForPurchase)
        {
            m_continue.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_agree");
            m_flyerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_tc_flyer_text");
        }
        else
        {
            m_continue.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
        }
        m_termsOfUse.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_terms_of_use");
        m_privacyPolicy.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_privacy_policy");

        var result = RYSubscriptionManager.SharedInstance().GetSubscriptionTermsAndCondition();
        var resultLen = result == null ? 0 : result.Count;
        var texts = new List<Text>();
        texts.Add(m_tandcText);
        // Clones from the previous opening are removed so the number of Text objects matches the
        // current terms list.
        foreach (var old in m_clonedTexts)
        {
            Destroy(old.gameObject);
        }
        m_clonedTexts.Clear();
        // The template serves as entry 0, so only resultLen - 1 clones are made: 3 entries give 2
        // clones. With 0 entries, no text is written and the template keeps its old content.
        for (var i = 1; i < resultLen; i++)
        {
            var clone = GameObject.Instantiate(m_tandcText, m_textsParent);
            m_clonedTexts.Add(clone);
            texts.Add(clone);
        }
        for (var i = 0; i < resultLen; i++)
        {
            // Each entry's ToString value is used as a localization key, not as display text.
            texts[i].text = RYLocalizationManager.SharedInstance().getLocalizedString(result[i].ToString());
        }

        // Purchase mode shows the close button and starts with agree greyed; otherwise agree is
        // usable at once.
        if (m_isForPurchase)
        {
            m_closeButton.SetActive(true);
            ActivateAgreeButton(false);
        }else
        {
            m_closeButton.SetActive(false);
            ActivateAgreeButton(true);
        }
        StartCoroutine(DelayedCallForRest());
        base.OnDialogueEntryAnimationStarted();
    }

    IEnumerator DelayedCallForRest()
    {
        // Waits on RYConstants.kPointFourSeconds before re-enabling layout and showing the list.
        yield return RYConstants.kPointFourSeconds;
        m_textsParentLayoutGroup.enabled = true;
        m_textsParentCanvasGroup.alpha = 1;
        // The grid is moved 300 units down from wherever it currently sits.
        var pos = m_gridLayoutRect.localPosition;
        pos.y -= 300f;
        m_gridLayoutRect.localPosition = pos;
        m_initialFlyTextPos = m_flyerText.transform.position;
    }

    #region HELPERS
    public void OnClickUserTerms()
    {
        Application.OpenURL(RYConfigManager.SharedInstance().GetSubUserTermsURL());
    }

    public void OnClickPrivacyPolicy()
    {
        Debug.Log("kiro--RYUIScreenSubTandC--OnClickPrivacyPolicy");
        Application.OpenURL(RYConfigManager.SharedInstance().GetSubPrivacypolicyURL());
    }

    #endregion

    public void OnScrollValueChanges()
    {
        // Agree unlocks only in purchase mode, after a scroll has begun, when the scrollbar value
        // is exactly 0. Nothing greys it again until the next opening.
        if(m_isScrollingStarted && m_isForPurchase && m_scroolbar.value == 0)
        {
            ActivateAgreeButton(true);
        }
    }

    public void OnScrollingStarted()
    {
        m_isScrollingStarted = true;
    }

    public void OnClickContinue()
    {
        if(m_isForPurchase)
        {
            // An inactive agree press plays the flyer animation and leaves the dialog open.
            if (!m_isButtonActivated)
            {
                AnimateComingSoon();
                return;
            }
            RYSubscriptionManager.SharedInstance().IS_TERMSCONDITIONS_ACEPTED = true;
        }
        OnBackButtonClick();
    }

    public override void OnBackButtonClick()
    {
        // The close callback always reports a neutral status; acceptance reaches other code only
        // through the manager flag.
        SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral));
        base.OnBackButtonClick();
    }

    private void ActivateAgreeButton(bool val)
    {
        m_isButtonActivated = val;
        // A null material puts the image back on its default UI material; the grayscale material
        // marks the inactive state.
        m_agreeButton.image.material = val ? null : m_grayScaleMaterial;
    }

    private void AnimateComingSoon()
    {
        // m_tweenPlaying blocks a restart while a fade runs; ColorTweenComplete clears it. The
        // text starts opaque at y -750 and rises to -550 over 2 seconds. It fades to 0 over 3
        // seconds with InExpo, so most of the fade happens near the end.
        if(!m_tweenPlaying)
        {
            m_tweenPlaying = true;
            m_flyerText.transform.localPosition = new Vector3(0, -750f, 0);
            ColorTweenUpdate(1);
            m_flyerText.transform.DOLocalMoveY(-550,2);
            m_flyerText.DOFade(0,3).SetEase(Ease.InExpo).OnComplete(ColorTweenComplete);
        }
    }

    private void ColorTweenUpdate(float val)
    {
        // White, with only the alpha changing.
        m_flyerText.color = new Color(1,1,1,val);
    }

    private void ColorTweenComplete()
    {
        m_tweenPlaying = false;
    }
}
