/*
 * Shows details of one subscription pack: a heading and description passed in by the caller, and a
 * hat image picked by pack type. GameEventManager is told when the dialog is entering and after it
 * has fully exited. When the dialog was opened from the pre-pointer check, closing it asks the
 * level map screen to run PrePointerChecks again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;
using DG.Tweening;

public class RYUIScreenSubscriptionInfo : RYUserInterface
{
    [SerializeField]
    private TextMeshProUGUI m_headingText;
    [SerializeField]
    private TextMeshProUGUI m_descText;
    [SerializeField]
    private TextMeshProUGUI m_continueText;
    [SerializeField]
    private Image m_hatImage;
    [SerializeField]
    private Sprite[] m_hatImageSprites;

    int m_subscriptioPackType;
    bool m_isFromPrePointerCheck;


    int chefOpend = -1;

    public override void UpdateDetails(object data)
    {
        if(data != null)
        {
            var userData = data as UserInterfaceCommunicationData;

            if (userData.mOtherData != null)
            {
                var dic = userData.mOtherData as Dictionary<string, object>;
                // Missing keys fall back to pack type 0, the text "not set" and a false
                // from_prepointer. If mOtherData is null, values from the previous opening remain.
                m_subscriptioPackType = dic.ContainsKey("subscriptionPackType") ?  System.Convert.ToInt32(dic["subscriptionPackType"]) : 0;
                m_headingText.text = dic.ContainsKey("localized_title") ? dic["localized_title"].ToString() : "not set";
                m_descText.text = dic.ContainsKey("localized_desc") ? dic["localized_desc"].ToString() : "not set";
                m_isFromPrePointerCheck = dic.ContainsKey("from_prepointer") ?  System.Convert.ToBoolean(dic["from_prepointer"]) : false;
            }
        }

        base.UpdateDetails(data);
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        GameEventManager.Instance.OnSubscriptionInfoUIEnable(true); 
        m_continueText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
        // The pack type is used as an array index, so it must be below m_hatImageSprites.Length.
        m_hatImage.sprite = m_hatImageSprites[m_subscriptioPackType];
        base.OnDialogueEntryAnimationStarted();
    }

    public override void OnDialogueExitAnimationCompleted()
    {
        base.OnDialogueExitAnimationCompleted();
        // This runs after the base exit handling, paired with the true sent at entry.
        GameEventManager.Instance.OnSubscriptionInfoUIEnable(false);
    }

    public override void OnBackButtonClick()
    {
        SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral));
        if(m_isFromPrePointerCheck)
        {
            // The level map is looked up in the interface hierarchy and skipped if it is absent.
            // Its checks run before the base close.
            var levelmapUI = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.LevelMap);
            if (levelmapUI != null)
                levelmapUI.gameObject.GetComponent<RYLevelMapScreen>().PrePointerChecks();

        }

        base.OnBackButtonClick();
    }
}
