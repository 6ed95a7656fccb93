/*
 * Drives the environment camera rig: fixed poses per game state, tweened moves and parallax
 * through DOTween, and a drag-to-scroll level map with glide and edge bounce. setCameraState kills
 * running tweens, applies a pose and enables Update only for the level map. There, dragCamera and
 * getDirectionVector turn vertical pointer motion into motion along z. Tweened level map moves
 * report each frame to RYChunkManager, and while isMoveInLevelMap is set Update ignores input.
 * StartParallaxEffect stores the positions that ResetCamHintToPlay later tweens back to, so it
 * must run first.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using ZaldaLia;
using Almevia.UserInterface;

public class RYEnvtCamController : MonoBehaviour
{
    public enum CameraState
    {
        eLevelMap,
        eMoveCamera,
        eGamePlay,
        eNewWorldOpen
    }

    public GameObject PicPos;
    public GameObject GiftPosWithOutOffer;
    
    /// <summary>
    /// Single shared instance; the first controller to wake claims it, and SharedInstance falls
    /// back to a tag lookup while it is still null.
    /// </summary>
    static RYEnvtCamController m_globalManger = null;

    CameraState eCurrentState;
    private float m_ZoomSpeed = 0.5f;     // The rate of change of the orthographic size in orthographic mode.
    private float m_MinZoomRange = 30f;                // The minimum allow zoom range
    private float m_MaxZoomRange = 60f;

    [SerializeField]
    Camera myCamera;

    Touch[] m_TouchArray;

    /// <summary>
    /// Glide length in seconds, mapped into 0.01 to 1 by getDirectionVector; m_TotalTime counts up
    /// to it after release.
    /// </summary>
    private float m_AutoMoveTime = 0;
    private float m_TotalTime = 0;
    private float m_YAngle = 0;

    bool isMoving;
    bool isAutoMoving;
    Vector3 startPos;
    Vector3 currentPos;
    Vector3 prevPos;
    Vector3 directionVec;
    Vector3 cameraPosition;
    Vector3 defaultRotationParent;
    Vector3 defaultRotationCamera;
    /// <summary>
    /// Pointer movement in screen pixels over the last drag frame, cut to 80% on release and then
    /// used as the glide step.
    /// </summary>
    Vector3 dragDiff = Vector3.zero;
    /// <summary>
    /// Allowed z range for the level map rig, set by UpdateScreenRange; both stay 0 until it is
    /// called.
    /// </summary>
    float MinScreenRange = 0;
    float MaxScreenRange = 0;
    /// <summary>
    /// Rig height in the level map; every level map position and move pins y to this value.
    /// </summary>
    float CamIntitialYPos = 11;
    Vector3 CamEndPos;
    float moveCamTime;
    /// <summary>
    /// While true, Update returns at once, so dragging cannot fight a programmatic level map move.
    /// </summary>
    bool isMoveInLevelMap;
    bool isFirstTimeCamMove;
    public Vector3 mLastLevelPosition = Vector3.zero;

    /*
     * Function that gets called when game is launched.
     * This is a unity core back function
     */
    void Awake()
    {
        // Later instances keep their own layout setup but neither replace the shared instance nor
        // reset the camera state.
        if (m_globalManger == null)
        {
            m_globalManger = this;
            setCameraState(CameraState.eGamePlay, false);
        }

        Input.multiTouchEnabled = false;

        // World size of the visible area from Camera.main's orthographic size; e.g. size 5 and
        // aspect 0.5 give height 10 and width 5.
        float screenHeight = 2.0f * Camera.main.orthographicSize;
        float screenWidth = screenHeight * Camera.main.aspect;

        float x_factor = (screenWidth * 39.1f) / 100f;

        // x lands at 60.9% of the width (5 − 1.955 = 3.045 for width 5) and z is pushed back by 1;
        // the device checks then add further offsets on top.
        PicPos.transform.position = new Vector3(screenWidth - x_factor, PicPos.transform.position.y, PicPos.transform.position.z + 1);
        if (RYUtilities.IsHighDisplayAndroidDevice())
        {
            PicPos.transform.position = new Vector3(PicPos.transform.position.x + 0.36f, PicPos.transform.position.y - 1.72f, PicPos.transform.position.z + 1.1f);
        }
        if (RYUtilities.IsDeviceIPhoneX())
        {
            PicPos.transform.position = new Vector3(PicPos.transform.position.x + 0.25f, PicPos.transform.position.y + 1.0f, PicPos.transform.position.z + 1.7f);
        }

        float x_factor2 = (screenWidth * 20.1f) / 100f;

        // The gift marker's x lands at 79.9% of the width and its y rises by 1, before
        // device-specific offsets are added.
        GiftPosWithOutOffer.transform.position = new Vector3(screenWidth - x_factor2, GiftPosWithOutOffer.transform.position.y + 1 , GiftPosWithOutOffer.transform.position.z);
        if (RYUtilities.IsHighDisplayAndroidDevice())
        {
            GiftPosWithOutOffer.transform.position = new Vector3(GiftPosWithOutOffer.transform.position.x + 1.67f, GiftPosWithOutOffer.transform.position.y - 7f, GiftPosWithOutOffer.transform.position.z + 3f);
        }
        if (RYUtilities.IsDeviceIPhoneX())
        {
            float x_factor3 = (screenWidth * 25.1f) / 100f;
            GiftPosWithOutOffer.transform.position = new Vector3(GiftPosWithOutOffer.transform.position.x + 1.3f, GiftPosWithOutOffer.transform.position.y - 6f, GiftPosWithOutOffer.transform.position.z + 3f);
        }
    }

    /*
     * Returns the current instance of Camera in the application
     */
    public static RYEnvtCamController SharedInstance()
    {
        // Fallback when no Awake has claimed the instance: the controller is looked up on the
        // object tagged Player, which must exist and carry this component.
        if (m_globalManger == null)
        {
            RYUtilities.LogText("RYEnvtCamController is null");
            GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
            m_globalManger = gameObject.GetComponent<RYEnvtCamController>();
        }

        return m_globalManger;
    }

    public float GetAspectRatio()
    {
        return myCamera.aspect;
    }

    public Vector3 GetPicObjPossition()
    {
        Vector3 add_pos = Vector3.zero;
        // This iPhone X shift is added on top of the one Awake already applied to PicPos.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            add_pos = new Vector3(0.5f, -4.0f, 2f);
        }

        return (PicPos.transform.position + add_pos);
    }

    public Vector3 GetGiftObjPossition()
    {
        Vector3 gift_pos = GiftPosWithOutOffer.transform.position;

        return gift_pos;
    }

    public void SetCameraColor(Color myColor)
    {
        myCamera.backgroundColor = myColor;
    }

    /*
     * Returns the position of the the Camera
     */
    public Vector3 getEnvtCamPossition()
    {
        return transform.position;
    }

    public void setEnvtCamPossition(Vector3 pos)
    {
        // States other than eGamePlay and eLevelMap leave the position untouched.
        switch (eCurrentState)
        {
            case CameraState.eGamePlay:
                transform.position = pos;
                break;
            case CameraState.eLevelMap:
                 
                // x is forced to 0 and y to CamIntitialYPos, with only z taken from pos; the flag
                // stays set until FinishLevelMapMove clears it, and Update skips dragging
                // meanwhile.
                isMoveInLevelMap = true;
                transform.position = new Vector3(0, CamIntitialYPos, pos.z);
                break;
        }
    }

    public void MoveEnvtCamInLevelMap(Vector3 pos , float inTime, bool isFirstTime)
    {
        // Clears any drag or glide and kills running tweens so only this move drives the rig; only
        // z changes, and y is pinned to CamIntitialYPos.
        resetValues();

        isFirstTimeCamMove = isFirstTime;
        transform.DOKill();

        transform.DOMove(new Vector3(transform.position.x, CamIntitialYPos, pos.z), inTime).SetEase(Ease.InOutSine)
           .OnUpdate(FirstCamMove).OnComplete(FinishLevelMapMove);
    }


    void FirstCamMove()
    {
        // Runs on every tween update: the first move sizes level cells as it goes, while later
        // moves update chunks for the current z.
        float pos_z = transform.position.z;

        if (isFirstTimeCamMove)
        {
            RYChunkManager.SharedInstance().UpdateLevelCellSize(pos_z);
        }
        else
        {
            RYChunkManager.SharedInstance().UpdateChunks(pos_z);
        }
    }

    void FinishLevelMapMove()
    {
        isMoveInLevelMap = false;

        // After the first move, surplus chunks are dropped, and a player with no level progress
        // gets level 1 opened after a 0.3 s pause.
        if (isFirstTimeCamMove)
        {
            RYChunkManager.SharedInstance().removeExtraChunk();
            
            if (RYUserConfigManager.SharedInstance().LevelProgress.Count == 0)
            {
                StartCoroutine(autoOpenLevel());
            }
        }
    }

    IEnumerator autoOpenLevel()
    {
        yield return new WaitForSeconds(0.3f);

        GameEventManager.Instance.onLevelButtonPressed(1);
    }

    /*
     * Method used to check whether the camera position is moving
     */
    public bool IsMoveInLevelMap()
    {
        return isMoveInLevelMap;
    }

    /*
     * Stops any tweens running on the camera.
     */
    public void ResetEnvtCamera()
    {
        transform.DOKill();
    }

    /*
     * Method to move the camera to a position based on values passed
     * also need to pass the amount of time which needs to take for the movement
     * is completed.
     */
    public void startMoveCamera(Vector3 camEndPos, float time)
    {
        // Starts environment updating and announces the move as not complete before tweening;
        // OnCameraMoved reports completion when the tween ends.
        getStartUpdate();
        GameEventManager.Instance.onEventCompleateCameraMove(false);
        transform.DOKill();
        transform.DOMove(camEndPos, time).SetEase(Ease.OutExpo).OnComplete(OnCameraMoved);
    }

    void getStartUpdate()
    {
        RYGameSceneManager.SharedInstance().mEnvtSystem.StartUpdating();
    }

    void OnCameraMoved()
    {
        RYUtilities.LogText("envt cam moved.. ");

        RYGameSceneManager.SharedInstance().mEnvtSystem.EventCompleateCameraMove();
    }

    /// <summary>
    /// Applies a full pose in one step: rig position and rotation on this transform, the child
    /// camera's local rotation, field of view and far clip plane.
    /// </summary>
    void resetCamera(Vector3 parentPos, Vector3 parentRotation, Vector3 childPos, Vector3 childRotation, float FOV, float FarClipPlane)
    {
        transform.position = parentPos;
        transform.localEulerAngles = parentRotation;
        myCamera.transform.localEulerAngles = childPos;
        myCamera.transform.localEulerAngles = childRotation;
        myCamera.fieldOfView = FOV;
        myCamera.farClipPlane = FarClipPlane;
    }

    /*
     * Update the screen position based on the range.
     */
    public void UpdateScreenRange(float minRange, float maxRange)
    {
        MinScreenRange = minRange;
        MaxScreenRange = maxRange;
    }

    /*
     * Method to set the desired camera position based on their state like GamePlay,
     * LevelMap, Wordl etc
     */
    public void setCameraState(CameraState eState, bool isHintBeforePlay)
    {
        // Killing tweens first keeps an older move or parallax from overriding the new pose;
        // eMoveCamera only records the state and changes nothing else.
        ResetEnvtCamera();
        eCurrentState = eState;
        switch (eState)
        {
            case CameraState.eLevelMap:
                // The rig sits at height 11 and z −13, with the camera pitched 50°, a 60° field of
                // view and far plane 45; Update is enabled for dragging.
                resetCamera(new Vector3(0, CamIntitialYPos, -13), Vector3.zero, Vector3.zero, new Vector3(50, 0, 0), 60, 45);
                setCameraUpdate(true);
                break;
            case CameraState.eGamePlay:
                // Normal play tilts the rig 25° (25.21° on iPhone X) and the hint view only 13°;
                // Update is switched off in both cases.
                if (!isHintBeforePlay)
                {
                  if(!RYUtilities.IsDeviceIPhoneX()) {
                     resetCamera(Vector3.zero, new Vector3(25, 0, 0), Vector3.zero, Vector3.zero, 60, 200);
                  }
                  else {
                     resetCamera(Vector3.zero, new Vector3(25.21f, 0, 0), Vector3.zero, Vector3.zero, 60, 200);
                  }
                }
                else{
                   resetCamera(Vector3.zero, new Vector3(13, 0, 0), Vector3.zero, Vector3.zero, 60, 200);
                }
                setCameraUpdate(false);
                break;
            case CameraState.eNewWorldOpen:
                resetCamera(new Vector3(0, 1.3f, -7.2f), new Vector3(13, 0, 0), Vector3.zero, Vector3.zero, 60, 200);
                setCameraUpdate(false);
                break;
        }
    }

    Vector3 camOldPos, currentSetPos, nextSetPos;
    
    public void StartParallaxEffect(float delayTime, float moveSpeed = 3)
    {
        GameObject cur_SetGO = RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet();
        GameObject next_SetGO = RYGameSceneManager.SharedInstance().mEnvtSystem.getNextKitchenSet();

        // Saved so ResetCamHintToPlay can tween the camera and both sets back.
        camOldPos = transform.position;
        currentSetPos = cur_SetGO.transform.position;
        nextSetPos = next_SetGO.transform.position;

        float layerMove = 1f;
        float totalRangeMove = 8f;
        
        transform.DOKill();
        cur_SetGO.transform.DOKill();
        next_SetGO.transform.DOKill();

        // Relative end value, then duration: the camera moves moveSpeed units (3 by default) along
        // local z over 8 s, and the sets move 1 unit; SetLoops(1) plays each tween once, all after
        // delayTime.
        transform.DOLocalMoveZ(moveSpeed, totalRangeMove).SetEase(Ease.InOutFlash).SetLoops(1, LoopType.Yoyo).SetRelative().SetDelay(delayTime);
        
        cur_SetGO.transform.DOLocalMoveZ(layerMove, totalRangeMove).SetEase(Ease.InOutFlash).SetLoops(1, LoopType.Yoyo).SetRelative().SetDelay(delayTime);
        
        next_SetGO.transform.DOLocalMoveZ(layerMove, totalRangeMove).SetEase(Ease.InOutFlash).SetLoops(1, LoopType.Yoyo).SetRelative().SetDelay(delayTime);
    }

    public void StartParallaxEffectForWorlOpen()
    {
        float layerMove = 1.2f;
        float totalRangeMove = 10f;

        transform.DOKill();

        // Loops forever, yoyoing 1.2 units forward and back every 10 s, until a DOKill such as the
        // one in setCameraState.
        transform.DOLocalMoveZ(layerMove, totalRangeMove).SetEase(Ease.InOutFlash).SetLoops(-1, LoopType.Yoyo).SetRelative();
    }

    /// <summary>
    /// Tweens back to camOldPos, currentSetPos and nextSetPos as last saved by StartParallaxEffect;
    /// if it never ran they are zero vectors.
    /// </summary>
    public void ResetCamHintToPlay(float inTime, Ease easeyType)
    {
        GameObject cur_SetGO = RYGameSceneManager.SharedInstance().mEnvtSystem.getCurrentKitchenSet();
        GameObject next_SetGO = RYGameSceneManager.SharedInstance().mEnvtSystem.getNextKitchenSet();

        ResetEnvtCamera();
        transform.DOKill();
        cur_SetGO.transform.DOKill();
        next_SetGO.transform.DOKill();
        if (!RYUtilities.IsDeviceIPhoneX())
        {
            // Rotation returns to a 25° tilt (21.8° on iPhone X) with the caller's easing, while
            // positions always use InOutFlash.
            transform.DORotate(new Vector3(25f, 0f, 0f), inTime).SetEase(easeyType);
        }
        else {
            transform.DORotate(new Vector3(21.8f, 0f, 0f), inTime).SetEase(easeyType);
        }
        transform.DOMove(camOldPos, inTime).SetEase(Ease.InOutFlash);
        cur_SetGO.transform.DOMove(currentSetPos, inTime).SetEase(Ease.InOutFlash);
        next_SetGO.transform.DOMove(nextSetPos, inTime).SetEase(Ease.InOutFlash);
    }

    public void setCameraUpdate(bool updateStatus)
    {
        if (updateStatus)
        {
            resetValues();
        }

        // Disabling the component stops Update, so level map dragging runs only while this is
        // true; enabling first clears stale drag and glide values.
        this.enabled = updateStatus;
    }
    
    public void setCameraActiveState(bool isEnable)
    {
        transform.gameObject.SetActive(isEnable);
    }

    public void resetValues()
    {
        isAutoMoving = false;
        isMoving = false;
        m_AutoMoveTime = 0;
        m_TotalTime = 0;
    }

    public void StopCamPan()
    {
        isMoving = false;
    }

    void Update()
    {
        // A programmatic level map move is running, so input is ignored until it finishes.
        if (isMoveInLevelMap)
        {
            return;
        }
        // Dragging runs only while the level map screen is current, no tutorial or simple dialogue
        // is open and scrolling is not disabled.
        if (RYUserInterfaceManager.SharedInstance().CURRENT_UI != null)
        {
            if (RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.LevelMap)
            {
                if (!RYUserInterfaceManager.SharedInstance().mTutorials.gameObject.activeSelf)
                {
                    if (!RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf)
                    {
                        if (!RYUtilities.IS_DISABLE_SCROLLING)
                        {
                            dragCamera();

                            if (isMoving)
                            {
                                float currentZPosition = transform.position.z;

                                // Out of range, the rig is bounced back inside by a fifth of the
                                // overshoot: with MinScreenRange 0 and z −10, z becomes 0 + 2 = 2;
                                // chunks update only for in-range positions.
                                if (currentZPosition < MinScreenRange)
                                {
                                    float difference = (MinScreenRange - currentZPosition) / 5f;
                                    transform.position = new Vector3(transform.position.x, transform.position.y, MinScreenRange+ difference);
                                }
                                else if (currentZPosition > MaxScreenRange)
                                {
                                    float difference = (currentZPosition - MaxScreenRange) / 5f;
                                    transform.position = new Vector3(transform.position.x, transform.position.y, MaxScreenRange - difference);
                                }
                                else {
                                    RYChunkManager.SharedInstance().UpdateChunks(currentZPosition);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /*
     * Method used to drag the camera.
     */
    void dragCamera()
    {
        // A press starts a fresh drag from the current pointer and stores the rig's position at
        // that moment.
        if (Input.GetMouseButtonDown(0))
        {
            isMoving = true;
            isAutoMoving = false;
            m_AutoMoveTime = 0;
            m_TotalTime = 0;
            startPos = getPointerPos();
            prevPos = startPos;
            cameraPosition = transform.localPosition;
        }

        // Release switches to gliding with 80% of the last frame's pointer movement.
        if (Input.GetMouseButtonUp(0))
        {
            isAutoMoving = true;
            reduceDragDiff();
        }

        if (isMoving)
        {
            // Each frame the rig returns to its press position and moves by the total offset from
            // the start, so motion is absolute from the press rather than summed per frame.
            transform.localPosition = cameraPosition;

            if (!isAutoMoving)
            {
                currentPos = getPointerPos();
                // The depth passed to ScreenToWorldPoint is the rig's local height at press time,
                // used for both points.
                currentPos.z = startPos.z = cameraPosition.y;
            }

            directionVec = getDirectionVector();

            transform.Translate(directionVec, Space.Self);
           
            if (isAutoMoving)
            {
                m_TotalTime += Time.deltaTime;

                // When the glide time runs out, the drag ends and an out-of-range z gets the same
                // one-fifth bounce as in Update.
                if (m_TotalTime >= m_AutoMoveTime)
                {
                    isAutoMoving = false;
                    isMoving = false;
                    m_AutoMoveTime = 0;
                    m_TotalTime = 0;
                    if (transform.position.z < MinScreenRange)
                    {
                        float difference = (MinScreenRange - transform.position.z) / 5f;
                        transform.position = new Vector3(transform.position.x, transform.position.y, MinScreenRange + difference);
                    }
                    else if (transform.position.z > MaxScreenRange)
                    {
                        float difference = (transform.position.z - MaxScreenRange) / 5f;
                        transform.position = new Vector3(transform.position.x, transform.position.y, MaxScreenRange - difference);
                    }
                }
            }
        }
    }

    Vector3 getPointerPos()
    {
        Vector3 touchPosition = Input.mousePosition;

        return touchPosition;
    }

    Vector3 getDirectionVector()
    {
        Vector3 direction = Vector3.zero;

        // While dragging, the world offset from the press point drives motion, and the pixel
        // distance moved this frame sets the glide time.
        if (!isAutoMoving)
        {
            dragDiff = (currentPos - prevPos);
            direction = myCamera.ScreenToWorldPoint(currentPos) - myCamera.ScreenToWorldPoint(startPos);

            m_AutoMoveTime = Vector3.Distance(currentPos, prevPos);
            m_AutoMoveTime = Mathf.Clamp(m_AutoMoveTime, 1, 10);

            // The distance, clamped to 1..10 px, maps linearly onto 0.01..1 s: 5.5 px gives
            // percent 50 and a glide of 0.505 s.
            float percent = (((m_AutoMoveTime - 1) * 100) / 9);
            float autoStart = (((0.99f * percent) / 100) + 0.01f);

            m_AutoMoveTime = autoStart;
            prevPos = currentPos;
        }
        else
        {
            if (dragDiff != Vector3.zero)
            {
                // While gliding, the pointer keeps advancing by dragDiff × (1 −
                // m_TotalTime/m_AutoMoveTime), a step that shrinks to zero when the glide time is
                // reached.
                currentPos += (dragDiff - (dragDiff / m_AutoMoveTime) * m_TotalTime);
                currentPos.z = cameraPosition.y;
            }

            direction = myCamera.ScreenToWorldPoint(currentPos) - myCamera.ScreenToWorldPoint(startPos);
        }
       
        // Only the world y of the offset is kept, tripled (y + 2y), put on z and then negated: a
        // world offset of 0.5 upward moves the rig −1.5 along z.
        direction = new Vector3(0, 0, direction.y + ((direction.y * 200) / 100));

        direction *= -1;

        return direction;
    }

    void reduceDragDiff()
    {
        float x = dragDiff.x;
        float y = dragDiff.y;
        float z = dragDiff.z;

        // Each component drops to 80%, e.g. (10, 20, 0) becomes (8, 16, 0).
        x = (x * 80) / 100;
        y = (y * 80) / 100;
        z = (z * 80) / 100;

        dragDiff = new Vector3(x, y, z);
    }
}
