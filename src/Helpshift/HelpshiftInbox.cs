/*
 * Inbox message action types, UNKNOWN being zero, plus a callback run when an inbox push
 * notification is clicked.
 */
using UnityEngine;

namespace Helpshift
{
	public enum HelpshiftInboxMessageActionType
	{
		UNKNOWN,
		OPEN_DEEP_LINK,
		SHOW_FAQS,
		SHOW_FAQ_SECTION,
		SHOW_CONVERSATION,
		SHOW_SINGLE_FAQ,
		SHOW_ALERT_TO_RATE_APP
	}
	public interface IHelpshiftInboxPushNotificationDelegate
	{
		void OnInboxMessagePushNotificationClicked(string messageIdentifier);
	}
}
