/*
 * Shows a dialog announcing a chef received as a subscription bonus, with that chef's cooking
 * speed and booster power. UpdateDetails sets the chef id first, and the entry animation then
 * fills the texts and animations from that id. The confirm button and the back button share one
 * path, which uses a PlayerPrefs flag per chef. The first press sets the flag and opens the
 * new-chef screen, and any later press closes the dialog with a neutral result.
 */
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYSubscriptionChefBonus : RYUserInterface
{
    [SerializeField] private TextMeshProUGUI mTitleText;
    [SerializeField] private TextMeshProUGUI mCongratsText;
    [SerializeField] private TextMeshProUGUI mDescription;
    [SerializeField] private TextMeshProUGUI mCookingSpeedText;
    [SerializeField] private TextMeshProUGUI PowerText;
    [SerializeField] private TextMeshProUGUI mButtonText;
    [SerializeField] private TextMeshProUGUI mCookingSpeedValue;
    [SerializeField] private TextMeshProUGUI mPowerValue;
    [SerializeField] private TextMeshProUGUI mBannerText;
    [SerializeField] private RYChefUI mBoosterSpine;
    [SerializeField] public RYChefUI mChefSpine;
    /// <summary>
    /// Used when UpdateDetails gets null data.
    /// </summary>
    private int mChefId = 202;
    string playerPrefsChefName = string.Empty;

    public override void UpdateDetails(object data)
    {
        if (data != null)
        {
            // Convert.ToInt32 accepts boxed numbers and numeric strings and throws on anything it
            // cannot convert.
            mChefId = System.Convert.ToInt32(data);
        }
        base.UpdateDetails(data);

    }

    public override void OnDialogueEntryAnimationStarted()
    {
        // Both spines stay hidden until their properties are assigned further down.
        mBoosterSpine.gameObject.SetActive(false);
        mChefSpine.gameObject.SetActive(false);

        // A per-chef flag key, e.g. chef 205 gives "subscptn_chef_205", so each chef's first claim
        // is tracked separately.
        playerPrefsChefName = string.Format("subscptn_chef_{0}", mChefId);

        mTitleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_chef_bonus_title");
        mCongratsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_chef_bonus_congrats_text");
        mDescription.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_chef_bonus_description");
        mCookingSpeedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
        PowerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("power");
        mButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_chef_bonus_button_text");
        mBannerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_chef_bonus_banner_text");

        // Values assignment

        int chefEvolveLevelFromPP = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int mChefUpgradeLever = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);

        // The displayed speed is the upgrade value at the chef's saved upgrade and evolve levels,
        // converted to a 16-bit integer.
        int speed = System.Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefHitPoint, mChefUpgradeLever, chefEvolveLevelFromPP));
        mCookingSpeedValue.text = speed.ToString();
        IngredientsType ingredientType = (IngredientsType)System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(mChefId, ChefParam.eIngredientType));

        mChefSpine.gameObject.SetActive(true);
        mChefSpine.AssignChefProperties(mChefId);
        mBoosterSpine.gameObject.SetActive(true);
        mBoosterSpine.AssignIngredientProperties(ingredientType, (ChefType)mChefId);
        string animationName = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(mChefId, ingredientType, mChefSpine.CHEF_BOOSTER, -1);
        mBoosterSpine.PlayIngredientAnimation(animationName, true, 1f);

        // CHEF_BOOSTER and BOOSTER_RANGE are read only after AssignChefProperties(mChefId) has run
        // on this spine.
        int boosterRangeIndex = mChefSpine.BOOSTER_RANGE;
        boosterRangeIndex--;
        // The count starts at 1 but the lookup index starts at 0, and it is clamped at 0: a range
        // of 3 gives index 2, while 0 gives -1 and becomes 0.
        boosterRangeIndex = (boosterRangeIndex <= -1) ? 0 : boosterRangeIndex;

        mPowerValue.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mChefSpine.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, boosterRangeIndex);

        mChefSpine.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1f);

        base.OnDialogueEntryAnimationStarted();
    }

    public void OnClickAwesomeButton()
    {
        
        // The flag is written before the new-chef screen opens, so later presses only close the
        // dialog.
        if (!PlayerPrefs.HasKey(playerPrefsChefName))
        {
            PlayerPrefs.SetInt(playerPrefsChefName, 1);
            if (RYChunkManager.SharedInstance() != null)
            {
                RYChunkManager.SharedInstance().ResetValues();
            }
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewChefOpenScreen, mChefId);
        }
        else
        {
            // The neutral alert result is attached before closing, for the code that opened this
            // dialog.
            SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral));
            base.OnBackButtonClick();
        }
    }

    /// <summary>
    /// Back is routed through the confirm logic, so dismissing also claims the chef the first time.
    /// </summary>
    public override void OnBackButtonClick()
    {
        OnClickAwesomeButton();
    }
}
