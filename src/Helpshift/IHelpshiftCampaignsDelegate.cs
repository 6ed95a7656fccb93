/*
 * Delegate that receives the count of unread campaign messages as an integer.
 */
using UnityEngine;

namespace Helpshift
{
	public interface IHelpshiftCampaignsDelegate
	{
		void didReceiveUnreadMessagesCount(int count);
	}
}
