/*
 * Chat cell for a leader change: when CurrentLimit is 1 the localized template is filled with the
 * message's Data; otherwise the cell calls Reset instead.
 */
using UnityEngine.UI;
using UnityEngine;
using ZaldaLia.ClanSystem;

public class RYChangeRoleMessage : RYChatCell
{
    [SerializeField] Text mMessageText;

    protected override void OnInitialize()
    {
        if (mMessageInfo.CurrentLimit == 1)
        {
            mMessageText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_msg_leader_change"), mMessageInfo.Data);
        }
        else {
            Reset();
        }
    }

    protected override void OnReset() { }
}
