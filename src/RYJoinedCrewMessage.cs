/*
 * Chat cell for a crew join: the local player sees a fixed localized line, while any other
 * sender's name is put into the join template.
 */
using UnityEngine.UI;
using UnityEngine;
using ZaldaLia.ClanSystem;

public class RYJoinedCrewMessage : RYChatCell
{
    [SerializeField] Text mMessageText;

    protected override void OnInitialize()
    {
         
        if(mMessageInfo.SenderID == ClanManager.Instance.PlayerID)
        {
            mMessageText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_you_have_joined");
        }
        else { 
            mMessageText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("crew_msg_joined"), mMessageInfo.SenderName);
        }
    }

    protected override void OnReset() { }
}
