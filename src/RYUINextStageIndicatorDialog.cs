/*
 * Shows a dialog announcing the next stage of a special event, and advances to that stage when the
 * dialog is dismissed. When its entry animation starts, it fills in localized texts, builds a
 * background sprite from an asset-bundle texture chosen by event type, and picks a stage-number
 * sprite. Continue and back both advance the event screen, then close the dialog.
 */
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYUINextStageIndicatorDialog : RYUserInterface
{
    [SerializeField] private Image       mBackgroundImage;
    [SerializeField] private TextMeshProUGUI mHeader;
    [SerializeField] private TextMeshProUGUI mDescription;
    [SerializeField] private TextMeshProUGUI mButtonText;
    [SerializeField] private Image       mStageNumber;
    [SerializeField] private Sprite      mStageNumber2;
    [SerializeField] private Sprite      mStageNumber3;
    [SerializeField] private Sprite      mStageNumber4;

    public override void OnDialogueEntryAnimationStarted()
    {
        RYLocalizationManager.SharedInstance().SetTextMat(mHeader, FontMatType.eTitleMat, null);
        mHeader.text = RYLocalizationManager.SharedInstance().getLocalizedString("event_stage_title");
        mDescription.text = RYLocalizationManager.SharedInstance().getLocalizedString("event_stage_description");
        mButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");

        // The event-type parameter is converted to an int and then cast to the enum.
        SpecialEventType eventType = (SpecialEventType) System.Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));
        RemyAssetBundleType assetBundleType = RemyAssetBundleType.eSpecialEventAssetBundle;
        // Only 2D events take the icon from the other bundle.
        if (eventType == SpecialEventType.e2D_Event)
        {
            assetBundleType = RemyAssetBundleType.eHalloweenEventAssetBundle;
        }
        Texture2D texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(assetBundleType, "info_icon") as Texture2D;
        // The sprite covers the whole texture, with a centred pivot.
        mBackgroundImage.sprite = Sprite.Create(texture, new Rect(0,0, texture.width, texture.height), new Vector2(0.5f,0.5f));

        // For example, a selected index of 1 gives 2, which shows mStageNumber3. Values outside 1
        // to 3 leave the sprite unchanged.
        int stageIndex = RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX + 1;    
        if(stageIndex == 1)
        {
            mStageNumber.sprite = mStageNumber2;
        }
        else if(stageIndex == 2)
        {
            mStageNumber.sprite = mStageNumber3;
        }
        else if(stageIndex == 3)
        {
            mStageNumber.sprite = mStageNumber4;
        }
    }

    public void OnClickNextButton()
    {
        RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.SpecialEventScreen).GetComponent<RYUIScreenSpecialEvent>().MoveNextStage();
        // Calls the base directly, because this class's override calls back into this method.
        base.OnBackButtonClick();
    }

    public override void OnBackButtonClick()
    {
        OnClickNextButton();
    }
}
