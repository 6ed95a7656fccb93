/*
 * Chat cell announcing an edit of crew info, formatting the localized template with the sender's
 * name as its only argument.
 */
using UnityEngine.UI;
using UnityEngine;
using ZaldaLia.ClanSystem;
using TMPro;

public class RYEditedCrewInfo : RYChatCell
{
    [SerializeField] TextMeshProUGUI mMessageText;

    protected override void OnInitialize()
    {
        mMessageText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_msg_edit_info"), mMessageInfo.SenderName);
    }

    protected override void OnReset() { }
}
