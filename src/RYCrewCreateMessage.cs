/*
 * Chat cell for crew creation; text is set only when the sender is the local player, and other
 * senders leave mMessageText unchanged.
 */
using UnityEngine.UI;
using UnityEngine;
using ZaldaLia.ClanSystem;

public class RYCrewCreateMessage : RYChatCell
{
    [SerializeField] Text mMessageText;

    protected override void OnInitialize()
    {
        if (mMessageInfo.SenderID == ClanManager.Instance.PlayerID)
        {
            mMessageText.text = RYLocalizationManager.SharedInstance().getLocalizedString("crew_you_have_created");
        }
    }

    protected override void OnReset() { }
}
