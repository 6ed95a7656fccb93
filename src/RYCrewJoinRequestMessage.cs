/*
 * Chat cell for another player's join request, with Accept and Reject buttons that each call
 * ClanManager with this message's ID. Clicking a button swaps its label for a spinning loading
 * object and disables it until the callback arrives. On success the response status goes to
 * OnJoinRequestActions and the cell is reset. On failure the button is restored so it can be tried
 * again.
 */
using UnityEngine.UI;
using UnityEngine;
using ZaldaLia.ClanSystem;
using DG.Tweening;
using TMPro;

public class RYCrewJoinRequestMessage : RYChatCell
{
    [SerializeField] Button mAccept;
    [SerializeField] Button mReject;
    [SerializeField] Text mMessageText;
    [SerializeField] TextMeshProUGUI mAcceptText;
    [SerializeField] TextMeshProUGUI mRejectText;
    [SerializeField] GameObject m_loadingObjAccept;
    [SerializeField] GameObject m_loadingObjReject;

    protected override void OnInitialize()
    {
        // Both buttons are shown and both loading objects hidden, so each initialization starts
        // from the idle state.
        mAcceptText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_accept");
        mRejectText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_reject");
        string text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_msg_join_request");
        mMessageText.text = string.Format(text, mMessageInfo.SenderName);
        mAccept.gameObject.SetActive(true);
        mReject.gameObject.SetActive(true);
        m_loadingObjAccept.SetActive(false);
        m_loadingObjReject.SetActive(false);
    }

    protected override void OnReset() { }

    private void EnableLoadingAccept(bool enable)
    {
        mAccept.interactable = !enable;
        mAcceptText.gameObject.SetActive(!enable);
        m_loadingObjAccept.SetActive(enable);
        m_loadingObjAccept.transform.DOKill();
        if (enable)
        {
            // DOKill first stops any earlier spin so tweens never stack; the relative −360° turn
            // per second repeats without end (-1 loops) until loading is disabled.
            m_loadingObjAccept.transform.DORotate(new Vector3(0f, 0f, -360f), 1f).SetRelative().SetLoops(-1);
        }
    }

    private void EnableLoadingReject(bool enable)
    {
        mReject.interactable = !enable;
        mRejectText.gameObject.SetActive(!enable);
        m_loadingObjReject.SetActive(enable);
        m_loadingObjReject.transform.DOKill();
        if (enable)
        {
            m_loadingObjReject.transform.DORotate(new Vector3(0f, 0f, -360f), 1f).SetRelative().SetLoops(-1);
        }
    }

    public void OnClickAccept()
    {
        EnableLoadingAccept(true);
        ClanManager.Instance.AcceptJoinRequest((status, response) =>
        {
            // Loading is switched off before the status check, so a failed request leaves the
            // button usable again.
            EnableLoadingAccept(false);
            if (status == RequestStatus.eSuccess)
            {
                this.OnJoinRequestActions(response.Status);
                Reset();
            }
        }, mMessageInfo.MessageID);
    }

    public void OnClickReject()
    {
        EnableLoadingReject(true);
        ClanManager.Instance.RejectJoinRequest((status, response) =>
        {
            EnableLoadingReject(false);
            if (status == RequestStatus.eSuccess)
            {
                this.OnJoinRequestActions(response.Status);
                Reset();
            }
        }, mMessageInfo.MessageID);
    }
}
