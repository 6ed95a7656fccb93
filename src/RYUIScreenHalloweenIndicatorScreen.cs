/*
 * Fills a localized event-announcement dialog when its entry animation starts. It loads an
 * "info_icon" texture from an asset bundle, chosen by the current special event's type, and shows
 * it as a centered sprite. The header gets the title font material before any text is set.
 */
using UnityEngine;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine.UI;
using System;

public class RYUIScreenHalloweenIndicatorScreen : RYUserInterface
{
    [SerializeField]
    public TextMeshProUGUI mHeaderText;

    [SerializeField]
    public TextMeshProUGUI mInfoDesc;

    [SerializeField]
    public TextMeshProUGUI mOkButtonText;

    [SerializeField]
    public Image m_mainImage;

    public override void OnDialogueEntryAnimationStarted()
    {
        RYLocalizationManager.SharedInstance().SetTextMat(mHeaderText, FontMatType.eTitleMat);
        mHeaderText.text = RYLocalizationManager.SharedInstance().getLocalizedString("comming_christmas_event_title");
        mInfoDesc.text = RYLocalizationManager.SharedInstance().getLocalizedString("comming_christmas_event_desc");
        mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("comming_halloween_event_awesome");

        RemyAssetBundleType type = RemyAssetBundleType.eSpecialEventAssetBundle;
        // The event-type parameter is converted with Convert.ToInt32 and then cast to
        // SpecialEventType. Only e2D_Event switches to the Halloween bundle; every other type
        // keeps the special-event bundle.
        SpecialEventType paramvalue = (SpecialEventType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));
        if(paramvalue==SpecialEventType.e2D_Event)
        {
            type = RemyAssetBundleType.eHalloweenEventAssetBundle;
        }
        Texture2D texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(type, "info_icon") as Texture2D;
        // The sprite spans the whole texture with a centered pivot, so a 256x256 icon gives
        // Rect(0, 0, 256, 256) and pivot (0.5, 0.5).
        m_mainImage.sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        // The base handler runs only after the texts and the sprite are assigned.
        base.OnDialogueEntryAnimationStarted();
    }
}
