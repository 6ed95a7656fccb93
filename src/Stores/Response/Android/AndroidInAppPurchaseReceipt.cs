using System;

namespace Stores.Response.Android
{
	/// <summary>
	/// One subscription purchase as the Android store's receipt reports it.
	/// </summary>
	public class AndroidInAppPurchaseReceipt
	{
		public string productID;
		public DateTime purchaseDate;
		public DateTime subscriptionExpirationDate;
		/// <summary>
		/// DateTime.MinValue while the subscription has not been cancelled.
		/// </summary>
		public DateTime cancellationDate;
	}
}
