/*
 * Drives one in-game booster button: it turns its configured display type into a purchase item,
 * then reads that item's unlock state and stock from the user config manager to show a count or a
 * plus icon and a normal or grayscale look. A click passes through a chain of guards and then
 * toggles the booster: selecting puts the grid manager into a booster play state, deselecting
 * returns it to play, and an empty stock opens the booster shop instead. The hint runs as a punch
 * tween tagged "ingamePunch", and a coroutine then asks the game play screen for a usage hint.
 * resetAnimation cancels both. The selected flag and the pending coroutine handle are the state
 * shared across these methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Almevia;
using TMPro;
using DG.Tweening;
using Almevia.UserInterface;

public class RYInGameUI : MonoBehaviour
{
    #region private member


    /// <summary>
    /// The booster icon. Its material is swapped between null (normal look), the grayscale material
    /// and the grey material.
    /// </summary>
    [SerializeField]
    Image m_MainImage;

    [SerializeField]
    TextMeshProUGUI m_CountText;

    [SerializeField]
    Image m_badgeImage;

    [SerializeField]
    GameObject m_PlusIcon;

    /// <summary>
    /// Set true only by selectBooster and set false by deSelect and the click handler's deselect
    /// paths. The click handler toggles on it, and updateInGameBoostersDisplay leaves the materials
    /// alone while it is true.
    /// </summary>
    [SerializeField]
    bool m_IsSelected;

    /// <summary>
    /// Handle of the pending delayBoosterUsageHint run, kept so resetAnimation can stop it. It is
    /// null when nothing is pending.
    /// </summary>
    Coroutine m_boosterUsageHintCoroutine;

    [SerializeField]
    public InGameUIDisplay m_currentInGameType;

    [SerializeField]
    Material m_grayScaleMat;

    [SerializeField]
    Material m_greyMat;

    public Text TEST_TEXT;

    /// <summary>
    /// ChangeAlpha uses both together: it turns the animator back on and sets the group alpha.
    /// </summary>
    [SerializeField] CanvasGroup mBoosterCanvas;
    [SerializeField] Animator boosterAnim;

    #endregion

    #region helper functions

    /// <summary>
    /// Maps the button type to its purchase item, with ePicker becoming eSmasher. Any type that is
    /// not listed also returns eSmasher because of the initial value.
    /// </summary>
    private VirtualPurchaseItems getVirtualItemTypeByUI(InGameUIDisplay type)
    {
        VirtualPurchaseItems item = VirtualPurchaseItems.eSmasher;
        switch (type)
        {
            case InGameUIDisplay.ePicker:
                item = VirtualPurchaseItems.eSmasher;
                break;
            case InGameUIDisplay.eColorBomb:
                item = VirtualPurchaseItems.eColorBomb;
                break;
            case InGameUIDisplay.eSwapper:
                item = VirtualPurchaseItems.eSwapper;
                break;
            case InGameUIDisplay.eMagicWand:
                item = VirtualPurchaseItems.eMagicWand;
                break;
        }
        return item;
    }

    #endregion

    #region properties

    public bool IS_SELECTED
    {
        get
        {
            return m_IsSelected;
        }
    }

    /// <summary>
    /// Asks the config manager on every read, so a newly unlocked booster shows up with no refresh.
    /// </summary>
    public bool IS_UNLOCKED
    {
        get
        {
            VirtualPurchaseItems item = getVirtualItemTypeByUI(m_currentInGameType);
            return RYUserConfigManager.SharedInstance().isBoosterUnlocked(item);
        }
    }

    /// <summary>
    /// deselect booster, without gridmanager state
    /// </summary>
    public void deSelect()
    {
        // Stops the looped pick sound that selectBooster starts with its loop flag set.
        RYSoundManager.SharedInstance().StopLoopedSFX();
        // Cleared before the screen calls, so the flag is reset even if the block below throws.
        m_IsSelected = false;
        try
        {
            RYGamePlayScreen screen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;

            // With more than 3 unlocked boosters the row scrolls. selectBooster sets sensitivity
            // to 0 while a booster is active, and this restores it to 2.
            if (screen.UnlockedBoosters.Count > 3)
            {
                screen.m_scrollController.SetScrollSensitivity(2);
            }

            screen.hideBoosterUsageUI();
            // Passing eNone clears any usage hint on the screen.
            screen.BoosterUsageHint(VirtualPurchaseItems.eNone);

            // The chef upgrade button comes back only on levels without a tutorial.
            if (RYGridConfigManger.Instance().LevelHasTutorial())
                screen.EnableUpgradeChefButton(false);
            else
                screen.EnableUpgradeChefButton(true);
        }
        catch
        {
            RYUtilities.LogError("Probably Game Play Screen is null");
        }

        try
        {
            RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;
            if (gridManager != null)
            {
                // Undoes selectBooster hiding the top gradient.
                gridManager.setTopGradientVisiblity(true);
            }
        }
        catch
        {
            RYUtilities.LogError("Probably Grid is Null");
        }
    }

    public void animateHintOnBooster()
    {
        // Resetting first keeps repeated calls from stacking tweens or hint coroutines.
        resetAnimation();
        RYGamePlayScreen screen = null;
        try
        {
            screen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
        }
        catch
        {
            RYUtilities.LogText("game screen not created yet or destroyed before");
        }
        // The hint starts when the screen is missing, when some booster is already selected, or
        // when the level-complete flag is false.
        if (screen == null || screen.isAnyInGameUISelected() || RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN == false)
        {
            // Punches the first child by 0.1 over 2 seconds with 5 vibrations. The tween ID lets
            // DOTween.Kill stop it. Together with the 2 second wait in the coroutine, the hint
            // appears about 4 seconds after the call.
            transform.GetChild(0).transform.DOPunchScale(Vector3.one * 0.1f, 2f, 5, 1).SetId("ingamePunch").OnComplete(() =>
            {
                m_boosterUsageHintCoroutine = StartCoroutine(delayBoosterUsageHint());
            });
        }
    }

    IEnumerator delayBoosterUsageHint()
    {
        yield return new WaitForSeconds(2f);
        RYGamePlayScreen screen = null;
        try
        {
            screen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
        }
        catch
        {
            RYUtilities.LogText("game screen not created yet or destroyed before");
        }
        // The state is checked again after the wait, because the screen, selection, level-complete
        // flag or current UI may have changed in those 2 seconds. If any of them no longer fits,
        // the coroutine ends with no hint.
        if (screen == null || screen.isAnyInGameUISelected() || RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN == true || RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE != UserInterfaceStates.GameScene)
        {
            yield break;
        }

        if (screen != null)
        {
            // Restores scale and rotation before the screen shows the hint for this button's item.
            resetAnimation();
            screen.BoosterUsageHint(getVirtualItemTypeByUI(m_currentInGameType));
        }
    }

    /// <summary>
    /// With customCall true, only the coroutine and the tween are stopped, and the transform is
    /// left as it is.
    /// </summary>
    public void resetAnimation(bool customCall = false)
    {
        // Stops the running hint delay, if any.
        if (m_boosterUsageHintCoroutine != null)
        {
            StopCoroutine(m_boosterUsageHintCoroutine);
            m_boosterUsageHintCoroutine = null;
        }
        // Kill with complete set to false leaves the object at whatever scale the punch reached,
        // which is why the scale is set explicitly below.
        DOTween.Kill("ingamePunch", false);
        if (!customCall)
        {
            // Rest scale is 0.8 when more than 3 boosters are unlocked (for example 4 gives 0.8)
            // and 1 otherwise. animateCountOnce repeats the same rule.
            if (RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN != null && RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.UnlockedBoosters.Count > 3)
            {
                gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            else
            {
                gameObject.transform.localScale = Vector3.one;
            }
            gameObject.transform.localRotation = Quaternion.identity;
        }
    }

    public void ChangeAlpha(float val)
    {
        boosterAnim.enabled = true;
        mBoosterCanvas.alpha = val;
    }

    public void DisableAnimator()
    {
        boosterAnim.enabled = false;
    }

    /// <summary>
    /// Shows the button only when its booster is unlocked and hides it otherwise.
    /// </summary>
    public void updateBoosterVisibility()
    {
        VirtualPurchaseItems item = getVirtualItemTypeByUI(m_currentInGameType);
        if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(item))
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stops any punch and restores the rest scale, then shows the stored count plus one. For
    /// example, a stored count of 2 displays "3". A stored count of 0 displays "1" with the text
    /// shown, not the plus icon.
    /// </summary>
    public void animateCountOnce()
    {
        DOTween.Kill("ingamePunch", false);
        if (RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN != null && RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.UnlockedBoosters.Count > 3)
        {
            gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else
        {
            gameObject.transform.localScale = Vector3.one;
        }
        VirtualPurchaseItems item = getVirtualItemTypeByUI(m_currentInGameType);
        int count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(item);
        m_CountText.text = (count + 1).ToString();

        if ((count + 1) > 0)
        {
            m_CountText.gameObject.SetActive(true);
            m_PlusIcon.SetActive(false);
        }
        else
        {
            m_CountText.gameObject.SetActive(false);
            m_PlusIcon.SetActive(true);
        }
    }

    public InGameUIDisplay INGAME_BOOSTER_TYPE
    {
        get
        {
            return m_currentInGameType;
        }
    }

    /// <summary>
    /// Gives the tutorial ID linked to a booster, which the click handler compares with the current
    /// tutorial to block selection. Items with no case, such as eSwapper, get -11.
    /// </summary>
    private int getCurrentBoosterTutId(VirtualPurchaseItems item)
    {
        int tutId = -11;
        switch (item)
        {
            case VirtualPurchaseItems.eSmasher:
                tutId = 102;
                break;
            case VirtualPurchaseItems.eColorBomb:
                tutId = 112;
                break;
            case VirtualPurchaseItems.eMagicWand:
                tutId = 252;
                break;
        }
        return tutId;
    }

    /// <summary>
    /// Does not catch exceptions, so the game play screen and grid manager must exist. The flag is
    /// set first so the button counts as selected for the calls that follow.
    /// </summary>
    private void selectBooster(VirtualPurchaseItems curItem)
    {
        m_IsSelected = true;
        RYGamePlayScreen screen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;

        if (screen.UnlockedBoosters.Count > 3)
        {
            // Scrolling is locked while a booster is active, and deSelect sets it back to 2.
            screen.m_scrollController.SetScrollSensitivity(0);
        }

        screen.displayBoosterUsageUI(curItem, gameObject);
        RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;
        // The tutorial overlay is disabled before the grid changes state.
        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
        switch (curItem)
        {
            case VirtualPurchaseItems.eSmasher:
                gridManager.changeAllCellStateToPressed(curItem);
                gridManager.GRID_PLAY_STATE = GridGamePlayState.ePopperSelected;
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.PickerLoopable, true);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.PickerSelect, false);
                gridManager.setTopGradientVisiblity(false);
                break;
            case VirtualPurchaseItems.eColorBomb:
                gridManager.changeAllCellStateToPressed(curItem);
                gridManager.GRID_PLAY_STATE = GridGamePlayState.eColorBombSelected;
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.PickerLoopable, true);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.PickerSelect, false);
                gridManager.setTopGradientVisiblity(false);
                break;
            case VirtualPurchaseItems.eSwapper:
                gridManager.GRID_PLAY_STATE = GridGamePlayState.eSwapperSelected;
                gridManager.createSwaperRing();
                gridManager.changeAllCellStateToPressed(curItem);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.PickerLoopable, true);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.PickerSelect, false);
                gridManager.setTopGradientVisiblity(false);
                break;
            case VirtualPurchaseItems.eMagicWand:
                gridManager.changeAllCellStateToPressed(curItem);
                gridManager.GRID_PLAY_STATE = GridGamePlayState.eMagicWandSelected;
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.PickerLoopable, true);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.PickerSelect, false);
                gridManager.setTopGradientVisiblity(false);
                break;
        }
    }
    
        /// <summary>
        /// Permits the booster by default. Use is limited only when the level has a tutorial and a
        /// current tutorial exists; then the tutorial ID must be in that item's list. For example,
        /// a color bomb under tutorial 111 is permitted but under tutorial 101 is not. Items not
        /// listed stay permitted.
        /// </summary>
        private bool canPermitusageOfBooster(VirtualPurchaseItems item)
    {
        bool isPermitted = true;
        if (RYGridConfigManger.Instance().LevelHasTutorial())
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
            {
                RYTutorialDetail details = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
                int tutId = details.TUTORIAL_ID;
                switch (item)
                {
                    case VirtualPurchaseItems.eColorBomb:
                        List<int> lstBomb = new List<int>();
                        lstBomb.Add(111);
                        lstBomb.Add(112);
                        if (!lstBomb.Contains(tutId))
                        {
                            isPermitted = false;
                        }
                        break;
                    case VirtualPurchaseItems.eSmasher:
                        List<int> lstSmasher = new List<int>();
                        lstSmasher.Add(101);
                        lstSmasher.Add(102);
                        if (!lstSmasher.Contains(tutId))
                        {
                            isPermitted = false;
                        }
                        break;
                    case VirtualPurchaseItems.eSwapper:
                        List<int> lstSwapper = new List<int>();
                        lstSwapper.Add(347);
                        lstSwapper.Add(348);
                        lstSwapper.Add(349);
                        if (!lstSwapper.Contains(tutId))
                        {
                            isPermitted = false;
                        }
                        break;
                    case VirtualPurchaseItems.eMagicWand:
                        List<int> lstMagicWand = new List<int>();
                        lstMagicWand.Add(251);
                        lstMagicWand.Add(252);
                        if (!lstMagicWand.Contains(tutId))
                        {
                            isPermitted = false;
                        }
                        break;
                }
            }
        }
        return isPermitted;
    }

    #endregion

    #region user interface methods

    /// <summary>
    /// Handles clicks for every booster type, not only the picker. Each failed guard returns
    /// silently in order: scroll state, pause or goal cleared, grid state, chef throwing, tutorial
    /// permission, another booster selected, and locked.
    /// </summary>
    public void OnBooster_PickerClicked()
    {
        RYGamePlayScreen screen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
        RYGridManager gridManager = RYGameSceneManager.SharedInstance().mGridManager;

        // The click is ignored while the scroll view reports that scrolling is allowed.
        if (screen.m_scrollView.IsScrollingAllowed)
        {
            return;
        }
        // Disabled before the pause and goal checks, so a click that stops there still leaves the
        // upgrade button off.
        screen.EnableUpgradeChefButton(false);

        if ((screen.PAUSED) || RYGamePlayer.SharedInstance().isGoalCleared())
        {
            return;
        }
        var curItem = getVirtualItemTypeByUI(m_currentInGameType);
        // Any of these grid conditions means a move is still resolving, and the click is dropped.
        if (gridManager.INGAME_BOOSTER_USAGE_DONE == false
            ||
            gridManager.GRID_BUSY
            ||
            gridManager.INGREDIENTS_FALLING)
        {
            return;
        }

        if (RYGameSceneManager.SharedInstance().mChefController.IsChefThrowingBooster())
        {
            return;
        }

        if (canPermitusageOfBooster(curItem) == false)
        {
            return;
        }
        
        // Only one booster can be selected at a time.
        if (screen.isAnyOtherInGameUISelected(m_currentInGameType))
        {
            return;
        }

        if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(curItem))
        {
            gridManager = RYGameSceneManager.SharedInstance().mGridManager;
            // Clicking an already selected booster turns it off.
            if (m_IsSelected == true)
            {
                bool isTutorialInView = RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW;
                //deselect booster
                if (curItem == VirtualPurchaseItems.eSwapper)
                {
                    // The swapper can be turned off only when the grid allows it and no tutorial
                    // is in view. Its ring and selection are also reset, and the chefs are shown
                    // again.
                    if (gridManager.canDeselectSwapper() && isTutorialInView == false)
                    {
                        gridManager.changeAllCellStateToIdle();
                        gridManager.GRID_PLAY_STATE = GridGamePlayState.ePlay;
                        m_IsSelected = false;
                        if (m_currentInGameType == InGameUIDisplay.eSwapper)
                        {
                            gridManager.revertSwapperRing();
                            screen.EnableChefUpgradeButtonOnBoosterUsage();
                            RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(true);
                            gridManager.resetSwapperSelection();
                        }
                        
                        // deSelect clears the flag a second time and also restores scrolling, the
                        // hint, the upgrade button and the gradient.
                        deSelect();
                    }
                }
                else
                {
                    // Other boosters cannot be turned off while a tutorial is in view.
                    if (isTutorialInView == false)
                    {
                        gridManager.changeAllCellStateToIdle();
                        gridManager.GRID_PLAY_STATE = GridGamePlayState.ePlay;
                        m_IsSelected = false;
                        if (m_currentInGameType == InGameUIDisplay.eSwapper)
                        {
                            gridManager.revertSwapperRing();
                            screen.EnableChefUpgradeButtonOnBoosterUsage();
                            RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(true);
                        }
                        deSelect();
                    }
                }
            }
            else
            {
                // With a tutorial in view the booster is selected without checking the stock. The
                // count check applies only in the else branch.
                bool isTutorialInView = RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW;
                if (isTutorialInView)
                {
                    bool proceed = true;
                    
                    // Selection is skipped when the current tutorial ID equals this booster's ID
                    // from getCurrentBoosterTutId.
                    if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == getCurrentBoosterTutId(curItem)))
                    {
                        proceed = false;
                    }
                    if (!gridManager.GRID_BUSY && proceed)
                    {
                        selectBooster(curItem);
                    }
                }
                else
                {
                    int boosterCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(curItem);
                    // With stock the booster is selected after the other buttons' animations are
                    // reset. With none, the booster shop opens.
                    if (boosterCount > 0)
                    {
                        bool proceed = true;
                        if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == getCurrentBoosterTutId(curItem)))
                        {
                            proceed = false;
                        }
                        if (!gridManager.GRID_BUSY && proceed)
                        {
                            screen.ResetBoostersAnimations();
                            selectBooster(curItem);
                        }
                    }
                    else
                    {
                        // Marking the grid busy blocks further clicks through the guard above, and
                        // updateInGameBoostersDisplay greys the buttons while the flag holds.
                        gridManager.GRID_BUSY = true;
                        screen.ResetBoostersAnimations(true);
                        screen.ResetAnimation();
                        screen.DisableInGameAnimation();
                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.InGameBoosterShop, curItem);
                    }
                }


                // Runs on every not-yet-selected click that passed the guards, whether the booster
                // was selected, skipped, or the shop opened.
                switch (curItem)
                {
                    case VirtualPurchaseItems.eSmasher:
                        RYGameSceneManager.SharedInstance().OnPickerClicked();
                        break;
                    case VirtualPurchaseItems.eColorBomb:
                        RYGameSceneManager.SharedInstance().OnColorBombClicked();
                        break;
                    case VirtualPurchaseItems.eSwapper:
                        RYGameSceneManager.SharedInstance().OnSwapperClicked();
                        break;
                    case VirtualPurchaseItems.eMagicWand:
                        RYGameSceneManager.SharedInstance().OnMagicWandClicked();
                        break;
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Writes the current stock and shows the text only for a positive count. For 0, the plus icon
    /// replaces it.
    /// </summary>
    public void updateInGameBoosterCount()
    {
        VirtualPurchaseItems item = getVirtualItemTypeByUI(m_currentInGameType);
        m_CountText.text = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(item).ToString();

        if (RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(item) > 0)
        {
            m_CountText.gameObject.SetActive(true);
            m_PlusIcon.SetActive(false);
        }
        else
        {
            m_CountText.gameObject.SetActive(false);
            m_PlusIcon.SetActive(true);
        }
    }

    public void updateInGameBoostersDisplay()
    {
        // Nothing is refreshed once the level-complete flag is set.
        if (RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN == false)
        {
            VirtualPurchaseItems item = getVirtualItemTypeByUI(m_currentInGameType);
            int boosterCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(item);
            if (boosterCount > 0)
            {
                m_CountText.gameObject.SetActive(true);
                m_PlusIcon.SetActive(false);
            }
            else
            {
                m_CountText.gameObject.SetActive(false);
                m_PlusIcon.SetActive(true);
            }
            //grey out booster

            if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(item))
            {
                m_MainImage.gameObject.SetActive(true);
                try
                {
                    // Checks run in order: busy grid, then tutorial permission, then selection
                    // state. The first check that applies picks the grayscale look.
                    if (RYGameSceneManager.SharedInstance().mGridManager.GRID_BUSY)
                    {
                        m_MainImage.material = m_grayScaleMat;
                        m_badgeImage.material = m_grayScaleMat;
                    }
                    else if (!canPermitusageOfBooster(item))
                    {
                        m_MainImage.material = m_grayScaleMat;
                        m_badgeImage.material = m_grayScaleMat;
                    }
                    else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(item))
                    {
                        // While this button is selected, its material is left unchanged.
                        if (m_IsSelected == false)
                        {
                            // With nothing selected the button looks normal. While another booster
                            // is selected it is greyed, and the selected booster's own type keeps
                            // the normal look.
                            if (RYGamePlayer.SharedInstance().CurrentSelectedBoosterType == InGameUIDisplay.eNone)
                            {
                                //deselect all inGame Boosters
                                m_MainImage.material = null;
                                m_badgeImage.material = null;
                            }
                            else if (RYGamePlayer.SharedInstance().CurrentSelectedBoosterType != m_currentInGameType)
                            {
                                m_MainImage.material = m_grayScaleMat;
                                m_badgeImage.material = m_grayScaleMat;
                            }
                            else
                            {
                                m_MainImage.material = null;
                                m_badgeImage.material = null;
                            }
                        }
                    }
                    else
                    {
                        m_MainImage.material = m_grayScaleMat;
                        m_badgeImage.material = m_grayScaleMat;
                    }
                }
                catch
                {

                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Punches the icon by 0.4 for 1 second and counts the text up to the stored value over 0.5
    /// seconds. This assumes the config already includes the added amount. For example, a stored 5
    /// with 3 added counts from 2 to 5.
    /// </summary>
    public void ShowBoosterAddAnimation(int addedCount)
    {
        m_MainImage.transform.DOPunchScale(new Vector3(0.4f, 0.4f, 0.4f), 1, 10, 1);

        int boosterCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(getVirtualItemTypeByUI(m_currentInGameType));
        DOVirtual.Float(boosterCount - addedCount, boosterCount, 0.5f, UpdateBoosterCount);
    }

    /// <summary>
    /// The cast truncates, so 3.7 shows "3". The tween ends on the exact stored value.
    /// </summary>
    void UpdateBoosterCount(float Val)
    {
        m_CountText.text = ((int)Val).ToString();
    }

    /// <summary>
    /// The grey look lasts until updateInGameBoostersDisplay next picks a material for an
    /// unselected button.
    /// </summary>
    public void ChangeGrayScale()
    {
        m_MainImage.material = m_greyMat;
        m_badgeImage.material = m_greyMat;
    }
}
