/*
 * Drives one gift box on the level map. SetMyData stores the box's level and type and picks a
 * normal or timed skin. A click that both starts and ends on the box then does one of two things,
 * depending on how that level compares with the player's progress: it opens the
 * RewardLevelMapScreen interface, or it asks the chunk manager to open the gift. A timed gift can
 * be lifted into a corner slot under the environment camera with MoveGiftToCornar and returned to
 * a level cell with MoveGiftToCenter. Whether the transform's parent is that camera object is the
 * shared state tested by the click handler and by every move method. UpdateTime writes a countdown
 * string into the timer text shown for timed gifts.
 */
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using TMPro;

public class RYGiftController : MonoBehaviour
{
    [SerializeField] private RYSpineLevelMapGiftBox rySpineLevelMapGiftBox;

    [SerializeField] private TextMeshPro timerText;

    [SerializeField] private GameObject timerBase;

    /// <summary>
    /// Local offset the box tweens back to in MoveGiftToCenter; set once in Awake and never
    /// changed.
    /// </summary>
    private Vector3 GiftPossition;
    private int myLevel;
    private GiftType giftType;
    /// <summary>
    /// True only between a mouse press on this collider and either its release or the pointer
    /// leaving it, so OnMouseUp acts only on a press that began and ended on the box.
    /// </summary>
    private bool mSelected;
    // Use this for initialization
    void Awake()
    {
        GiftPossition = new Vector3(0.0f, 0.351f, -0.683f);
        rySpineLevelMapGiftBox.AssignGiftLevelMapProperties();
    }

    public Vector3 GetGiftPossition()
    {
        return GiftPossition;
    }

    /// <summary>
    /// A type other than the two handled cases still stores level and type but leaves skin,
    /// animation and timer as they were.
    /// </summary>
    public void SetMyData(int levelNo , GiftType type)
    {
        myLevel = levelNo;
        giftType = type;
        switch (type)
        {
            case GiftType.eNormalGift:
                rySpineLevelMapGiftBox.ChangeSkin("gift_box");
                rySpineLevelMapGiftBox.PlaySpineAnimation("idle",true,null);
                timerBase.SetActive(false);
                break;

            case GiftType.eTimedGift:
                rySpineLevelMapGiftBox.ChangeSkin("gift_box_timer");
                rySpineLevelMapGiftBox.PlaySpineAnimation("idle",true,null);
                timerBase.SetActive(true);
                break;
        }
    }
     public int GetMyLevel()
    {
        return myLevel;
    }

    public GiftType GetMyType()
    {
        return giftType;
    }

    void OnMouseDown()
    {
        mSelected = true;
    }

    void OnMouseExit()
    {
        mSelected = false;
    }

    void OnMouseUp()
    {
        try
        {
            if (EventSystem.current != null)
            {
                // While a UI Button is the selected object, the click belongs to that button and
                // the box ignores it.
                if (EventSystem.current.currentSelectedGameObject == null || EventSystem.current.currentSelectedGameObject.GetComponent<Button>() == null)
                {
                    if (!mSelected)
                    {
                        return;
                    }
                    mSelected = false;
                    
                    RYUserInterface tempUi = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
                    if (tempUi != null)
                    {
                        // The click counts only while the map camera is still, the level map is
                        // the current screen, and no tutorial, simple dialogue, progress-edit UI
                        // or scroll lock is active.
                        if (!RYEnvtCamController.SharedInstance().IsMoveInLevelMap() && tempUi.UI_STATE == UserInterfaceStates.LevelMap && !RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && !RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf && !RYUserInterfaceManager.SharedInstance().mProgressEditUI.gameObject.activeSelf
                            && !RYUtilities.IS_DISABLE_SCROLLING)
                        {
                            // LevelProgress.Count + 1 is compared with the box's level. For
                            // example, with 12 entries it is 13: a box on level 15 takes this
                            // branch and shows the reward screen, a box on level 13 takes the next
                            // branch and opens the gift, and a box on level 12 or lower matches
                            // neither, so the click does nothing.
                            if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 < myLevel)
                            {
                                GiftType tempType = GetMyType();
                                switch (tempType)
                                {
                                    case GiftType.eNormalGift:

                                        // The reward screen receives a one-entry map from the
                                        // level number, as a string, to the gift type, wrapped
                                        // under KEY_SERVER_CONFIG_DATA.
                                        Dictionary<string, GiftType> data = new Dictionary<string, GiftType>();
                                        data.Add(GetMyLevel().ToString(), GetMyType());

                                        RYLevelMapScreen levelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).GetComponent<RYLevelMapScreen>();
                                        if (levelMapScreen != null)
                                        {
                                            levelMapScreen.ResetAnimation();
                                        }

                                        Dictionary<string, object> instantPopupData = new Dictionary<string, object>();
                                        instantPopupData.Add(RYUtilities.KEY_SERVER_CONFIG_DATA, data);
                                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RewardLevelMapScreen, instantPopupData);
                                        break;
                                    case GiftType.eTimedGift:
                                        // A timed gift already parked in the camera corner goes to
                                        // the chunk manager's timed-gift handler instead of the
                                        // reward screen.
                                        if (transform.parent != RYEnvtCamController.SharedInstance().gameObject.transform)
                                        {
                                            Dictionary<string, GiftType> _data = new Dictionary<string, GiftType>();
                                            _data.Add(GetMyLevel().ToString(), GetMyType());

                                            RYLevelMapScreen _levelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).GetComponent<RYLevelMapScreen>();
                                            if (_levelMapScreen != null)
                                            {
                                                _levelMapScreen.ResetAnimation();
                                            }

                                            Dictionary<string, object> _instantPopupData = new Dictionary<string, object>();
                                            _instantPopupData.Add(RYUtilities.KEY_SERVER_CONFIG_DATA, _data);
                                            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RewardLevelMapScreen, _instantPopupData);
                                        }
                                        else
                                        {
                                            RYChunkManager.SharedInstance().OnClickTimedGift();
                                        }

                                        break;
                                }

                                
                            }
                            else if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 == myLevel)
                            {
                                GiftType tempType = GetMyType();
                                switch (tempType)
                                {
                                    case GiftType.eNormalGift:
                                        RYChunkManager.SharedInstance().OpenGiftOnThatLevel(myLevel);
                                        break;
                                    case GiftType.eTimedGift:
                                        // Same corner test as above: a timed gift still on its
                                        // level cell is opened like a normal gift.
                                        if (transform.parent != RYEnvtCamController.SharedInstance().gameObject.transform)
                                        {
                                            RYChunkManager.SharedInstance().OpenGiftOnThatLevel(myLevel);
                                        }
                                        else
                                        {
                                            RYChunkManager.SharedInstance().OnClickTimedGift();
                                        }
                                        break;
                                }
                                
                            }
                        }
                    }   
                }
            }
        }
        catch
        {
            // Any exception thrown anywhere in the handler is swallowed and logged with this fixed
            // message, whatever its real type.
            RYUtilities.LogText("Almevia : Unity Reporting : RYGiftController : OnMouseUp : NullReferenceException");
        }

    }

    /// <summary>
    /// The spine reference is cleared first; Unity's Destroy removes the object only at the end of
    /// the current frame.
    /// </summary>
    public void DestroyGiftObject()
    {
        rySpineLevelMapGiftBox = null;
        Destroy(gameObject);
    }

    public void UpdateTime(string timeStr)
    {
        timerText.text = timeStr;
    }

    /// <summary>
    /// Snaps a box already in the corner onto the camera's current gift slot. Running tweens are
    /// killed first so none can pull it away again. A box on a level cell is left alone.
    /// </summary>
    public void ChangeGiftPossiton()
    {
        if (transform.parent == RYEnvtCamController.SharedInstance().gameObject.transform)
        {
            transform.DOKill(false);
            transform.position = RYEnvtCamController.SharedInstance().GetGiftObjPossition();
        }
    }
    /// <summary>
    /// Reparents the box to the camera, switches to the corner skin and lowers the timer base, then
    /// over 0.6 s moves, scales and tilts the box into the corner slot. It does nothing if the box
    /// is already under the camera.
    /// </summary>
    public void MoveGiftToCornar()
    {
        if (transform.parent != RYEnvtCamController.SharedInstance().gameObject.transform)
        {
            transform.DOKill(false);
            transform.SetParent(RYEnvtCamController.SharedInstance().gameObject.transform);

            rySpineLevelMapGiftBox.ChangeSkin("gift_box_timer_bg");

            timerBase.transform.localPosition = new Vector3(timerBase.transform.localPosition.x, -1.56f, timerBase.transform.localPosition.z);

            // Tweening a plain 0-to-1 value and recomputing the step on each update lets the box
            // follow the slot even if the camera moves during the 0.6 s. PicPosMoved then snaps it
            // exactly onto the slot and fixes the tilt.
            DOTween.To(PicPosChange, 0f, 1f, 0.6f).SetTarget(transform).SetEase(Ease.Linear).OnComplete(PicPosMoved);
            transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.6f);

            // On high-display Android devices a second scale tween toward 0.8 is started on the
            // same transform after the 0.6 one.
            if (RYUtilities.IsHighDisplayAndroidDevice())
            {
                transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.6f);
            }
            
            transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(50.0f,0.0f,0.0f)), 0.6f);
        }  
    }

    /// <summary>
    /// Each update moves the box by the fraction value of the gap that remains, not of the original
    /// gap. For example, at value 0.5 with 2 units left it moves 1 unit; value reaches 1 on the
    /// last update, which closes the gap.
    /// </summary>
    void PicPosChange(float value)
    {
        Vector3 move = RYEnvtCamController.SharedInstance().GetGiftObjPossition() - transform.position;
        transform.position = move * value + transform.position;
    }

    void PicPosMoved()
    {
        transform.position = RYEnvtCamController.SharedInstance().GetGiftObjPossition();
        transform.localRotation = Quaternion.Euler(new Vector3(50.0f, 0.0f, 0.0f));
    }

    /// <summary>
    /// Reverses MoveGiftToCornar: the box goes back under the level cell, tweens to GiftPossition
    /// at 0.6 scale with a -40 degree tilt, and regains the level-cell timer height and skin. It is
    /// skipped unless the box is currently under the camera.
    /// </summary>
    public void MoveGiftToCenter(GameObject levelCell)
    {
        if (transform.parent == RYEnvtCamController.SharedInstance().gameObject.transform)
        {
            transform.DOKill(false);
            transform.SetParent(levelCell.transform);
            transform.DOLocalMove(GetGiftPossition(), 0.5f, false).SetEase(Ease.OutExpo);
            transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.5f);
            timerBase.transform.localPosition = new Vector3(timerBase.transform.localPosition.x, -1.18f, timerBase.transform.localPosition.z);
            rySpineLevelMapGiftBox.ChangeSkin("gift_box_timer");
            transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(-40.0f, 0.0f, 0.0f)), 0.6f);
        }
    }

}
