/*
 * Shows a chef with a localized speech callout over the game play screen, either as a plain chef
 * hint or as a magic wand tutorial that also marks the magic wand booster in the in-game list.
 * UpdateDetails reads the chef, hint key and tutorial type from the incoming data and starts the
 * scroll side effects. The entry animation hook then sets up the marker and grows the chef, and
 * the end of that tween reveals the callout. Back taps are ignored until the callout tween
 * finishes, and closing restores all chefs and the upgrade chef button.
 */
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RYUIScreenChefHintInGame : RYUserInterface
{
    private enum TutType
    {
        MAGIC_WAND = 0,
        CHEF_HINT = 1,
    }

    [SerializeField]
    public Transform m_callout;
    [SerializeField]
    public RYChefUI mChefModel;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_calloutString;
    [SerializeField]
    private GameObject m_booster_MW_Object;
    private ChefType m_chefId;
    /// <summary>
    /// Set only by the callout tween's completion callback and cleared in UpdateDetails, so
    /// OnBackButtonClick does nothing while the chef and callout are still animating in.
    /// </summary>
    private bool m_canTakeBackBtnTap;
    private string m_hintString = string.Empty;
    private TutType m_tutType = TutType.CHEF_HINT;
    
    /// <summary>
    /// Falls back to chef eAmy with the "greetings" key when data is null, comes from another
    /// source state or carries no dictionary; m_tutType is only assigned when the dictionary is
    /// present.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        // Once the player's level reaches the magic wand unlock level, the in-game list is
        // quick-scrolled left to right with a zero argument.
        if(RYGamePlayer.SharedInstance().CURRENT_LEVEL >= Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(VirtualPurchaseItems.eMagicWand,VirtualItemsParam.eUnlockLevel)))
        {
            RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.m_scrollController.QuickScroll(LEMScrollDirections.HORIZONTAL_LEFT_TO_RIGHT,0.0f);
        }
        StartCoroutine(DisableScrollForBooster());

        m_booster_MW_Object.SetActive(false);
        m_chefId = ChefType.eAmy;
        m_hintString = "greetings";
        m_canTakeBackBtnTap = false;
        if (data != null)
        {
            UserInterfaceCommunicationData _communicationData = data as UserInterfaceCommunicationData;
            switch (_communicationData.mSourceState)
            {
                case UserInterfaceStates.GameScene:
                    if (_communicationData.mOtherData != null)
                    {
                        Dictionary<string, object> _dict = _communicationData.mOtherData as Dictionary<string, object>;

                        // Both branches read "chef_id" as an int cast to ChefType and
                        // "hint_string" as text; only the tutorial type differs.
                        if (_dict.ContainsKey("isMagicWandTut") && Convert.ToBoolean(_dict["isMagicWandTut"]))
                        {
                            m_chefId = (ChefType)Convert.ToInt32(_dict["chef_id"]);
                            m_hintString = _dict["hint_string"].ToString();
                            m_tutType = TutType.MAGIC_WAND;
                        }
                        else
                        {
                            m_chefId = (ChefType)(Convert.ToInt32(_dict["chef_id"]));
                            m_hintString = _dict["hint_string"].ToString();
                            m_tutType = TutType.CHEF_HINT;
                        }
                    }
                    break;
            }
        }

        // On iPhone X class devices the chef moves to local y -120 and the callout to local y 200,
        // keeping x and z.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            var _position = this.mChefModel.gameObject.transform.localPosition;
            this.mChefModel.gameObject.transform.localPosition = new Vector3(_position.x, -120.0f, _position.z);

            var _calloutPosition = this.m_callout.gameObject.gameObject.transform.localPosition;
            this.m_callout.gameObject.transform.localPosition = new Vector3(_calloutPosition.x, 200f, _calloutPosition.z);
        }
        
        base.UpdateDetails(data);
    }

    IEnumerator DisableScrollForBooster()
    {
        yield return RYConstants.kPointFourSeconds;
        RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.DisableInGameAnimation();
    }

    /// <summary>
    /// After the wait, each list item of type eMagicWand moves m_booster_MW_Object to its world
    /// position and shows it; with several matches the last one wins, and a null list leaves it
    /// hidden.
    /// </summary>
    IEnumerator UpdatePosition()
    {
        yield return RYConstants.kPointFourSeconds;
        List<RYInGameUI> _inGameUiList = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.m_scrollView.getList();
        if(_inGameUiList != null)
        {
            for (int i = 0 ; i < _inGameUiList.Count ; i++)
            {
                if(_inGameUiList[i].m_currentInGameType == InGameUIDisplay.eMagicWand)
                {                   
                    m_booster_MW_Object.transform.position = _inGameUiList[i].transform.position;
                    m_booster_MW_Object.SetActive(true);
                }
            }
        }
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        base.OnDialogueEntryAnimationStarted();
        SetUpUI();
        AnimateChef();
    }

    private void SetUpUI()
    {
        switch (m_tutType)
        {
            case TutType.MAGIC_WAND:
                StartCoroutine(UpdatePosition());
                break;
            case TutType.CHEF_HINT:
                m_booster_MW_Object.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// The chef grows from zero to 0.6 over 1 second with OutExpo easing, and only its completion
    /// starts the callout.
    /// </summary>
    private void AnimateChef()
    {
        m_callout.localScale = UnityEngine.Vector3.zero;
        mChefModel.transform.localScale = UnityEngine.Vector3.zero;

        mChefModel.AssignChefProperties((int)(m_chefId));
        mChefModel.transform.DOScale(new UnityEngine.Vector3(0.6f, 0.6f, 0.6f), 1f).OnComplete(OnAnimationComplete).SetEase(Ease.OutExpo);
    }

    private void OnAnimationComplete()
    {
        mChefModel.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
        // The callout grows to 0.2 over 0.3 seconds, so back taps open about 1.3 seconds after
        // entry.
        m_callout.DOScale(new Vector3(0.2f, 0.2f, 0.2f),  0.3f).OnComplete(() =>
        {
            m_canTakeBackBtnTap = true;
        });

        m_calloutString.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_hintString);
    }
    
    /// <summary>
    /// Chef visibility and the upgrade chef button are restored only when a scene manager exists,
    /// but the screen still closes through the base call.
    /// </summary>
    public override void OnBackButtonClick()
    {
        if (m_canTakeBackBtnTap)
        {
            if (RYGameSceneManager.SharedInstance() != null)
            {
                RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(true);
                RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.EnableUpgradeChefButton(true,false);
            }
            base.OnBackButtonClick();
        }
        
    }

}
