/*
 * Chat cell announcing that a player left the crew, with the sender's name as the template's only
 * argument.
 */
using UnityEngine.UI;
using UnityEngine;
using ZaldaLia.ClanSystem;

public class RYLeftCrewMessage : RYChatCell
{
    [SerializeField] Text mMessageText;

    protected override void OnInitialize()
    {
        mMessageText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_msg_left_crew"), mMessageInfo.SenderName);
    }

    protected override void OnReset() { }
}
