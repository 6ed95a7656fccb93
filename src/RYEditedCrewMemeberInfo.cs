/*
 * Chat cell for a change to a player's crew info; the localized template gets the sender's name as
 * {0} and Data as {1}.
 */
using UnityEngine.UI;
using UnityEngine;
using ZaldaLia.ClanSystem;
using TMPro;

public class RYEditedCrewMemeberInfo : RYChatCell
{
    [SerializeField] TextMeshProUGUI mMessageText;

    protected override void OnInitialize()
    {
        mMessageText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_msg_player_info"), mMessageInfo.SenderName, mMessageInfo.Data);
    }

    protected override void OnReset() { }
}
