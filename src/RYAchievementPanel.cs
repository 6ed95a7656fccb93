/*
 * Shows an achievement-unlocked banner. InitPanel places the panel above the screen at local y
 * 1100, fills in its goal sprite and localized title, then queues two DOTween moves on the same
 * RectTransform. The panel slides down to 870 in 0.2 s, stays 3 s, slides back up, then tells the
 * interface manager and destroys itself. Devices flagged as iPhone X or high-display Android use
 * both targets raised by 100.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class RYAchievementPanel : MonoBehaviour
{

    #region --------- Field --------

    [SerializeField]
    private Image m_AchievementImg = null;
    [SerializeField]
    private TextMeshProUGUI m_CompleateText = null;
    [SerializeField]
    private TextMeshProUGUI m_TitleText = null;

    private RectTransform rectTrans = null;

    private float topValueUp = 1100f;
    private float topValueDown = 870f;

    private float moveTime = 0.2f;
    private float waitTime = 3f;

    private string mCurrentUrl = string.Empty;

    #endregion

    #region --------- Method --------

    void Reset()
    {
        // rectTrans is first assigned here, so the move methods need Reset to have run.
        rectTrans = transform.GetComponent<RectTransform>();

        m_CompleateText.text = RYLocalizationManager.SharedInstance().getLocalizedString("achievement_unlocked");
        rectTrans.localPosition = new Vector3(0f, topValueUp, 0f);
    }
    public void InitPanel(AchievedPanelDataStruct achievementData)
    {
        this.Reset();

        m_AchievementImg.sprite = RYAchievementManager.SharedInstance().GetAchievementGoalSprite(achievementData.achievementId);
        m_TitleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(achievementData.TitleKey);

        startMoveDown();
        // Both tweens start at once, but the upward one waits 3 s, longer than the 0.2 s descent,
        // so they don't overlap.
        startMoveUp();
    }

    void startMoveDown()
    {
		if (RYUtilities.IsDeviceIPhoneX() || RYUtilities.IsHighDisplayAndroidDevice())
        {
            rectTrans.DOLocalMoveY(topValueDown + 100f, moveTime).SetEase(Ease.Linear);
        }
        else
        {
            rectTrans.DOLocalMoveY(topValueDown, moveTime).SetEase(Ease.Linear);
        }
        
    }
    void startMoveUp()
    {
        if (RYUtilities.IsDeviceIPhoneX() || RYUtilities.IsHighDisplayAndroidDevice())
        {
            rectTrans.DOLocalMoveY(topValueUp + 100f, moveTime).SetEase(Ease.Linear).SetDelay(waitTime).OnComplete(MoveCompleate);
        }
        else
        {
            rectTrans.DOLocalMoveY(topValueUp, moveTime).SetEase(Ease.Linear).SetDelay(waitTime).OnComplete(MoveCompleate);
        }
        
    }
    void UpdatePanelMove(float value)
    {
        rectTrans.localPosition = new Vector3(0f, value, 0f);
    }

    void MoveCompleate()
    {
        // The manager is told before Destroy removes this object.
        RYUserInterfaceManager.SharedInstance().RemovedAchievementPanel();
        
        Destroy(gameObject);
    }
    #endregion
}
