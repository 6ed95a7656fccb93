/*
 * Chat cell for a kick from the crew, filling the localized template with the sender's name first
 * and Data second.
 */
using UnityEngine.UI;
using UnityEngine;
using ZaldaLia.ClanSystem;

public class RYKickedOutCrewMessage : RYChatCell
{
    [SerializeField] Text mMessageText;

    protected override void OnInitialize()
    {
        mMessageText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_msg_kicked"), mMessageInfo.SenderName, mMessageInfo.Data);
    }

    protected override void OnReset() { }
}
