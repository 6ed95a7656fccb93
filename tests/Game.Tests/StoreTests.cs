/*
 * Writes a one-pack product table before the game starts, then buys that pack twice through the
 * store's offer-pack call: unpaid, it expects a declined payment, and marked paid, it expects the
 * server's receipt check to refuse it. Gold and stars must end where they began.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Almevia;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	// The store as the game starts it (its products from iap_details), a pack bought as the special offer
	// screen buys one, with the items to credit passed along; the screen credits them only on success.
	[Collection("Engine")]
	public class StoreTests
	{
		const string Pack = "com.example.gold_pack_1";

		[Fact]
		public void APurchaseUnpaidOrPaidButNotVerifiedByTheServerCreditsNothing()
		{
			Logged(() =>
			{
				File.WriteAllText(Path.Combine(Application.persistentDataPath, "iap_details.json"),
					"{\"22\":{\"1\":{\"android_id\":\"" + Pack + "\",\"count\":500,\"price\":4.99,\"name\":\"gold_pack_1\"}}}");
				Start();
				RYInAppManager store = RYInAppManager.SharedInstance();
				RYUserConfigManager user = RYUserConfigManager.SharedInstance();
				Assert.True(Until(() => !store.isIAPManagerBusy(), 300), "store not initialised");
				long gold = user.GetUserBalance(CurrencyType.eGoldBars), stars = user.GetUserBalance(CurrencyType.eStars);

				string Buy()
				{
					string answer = null;
					// Starts true, so the check below fails both when the callback reports success
					// and when it never runs.
					bool paid = true;
					var items = new Dictionary<string, object> { [Pack] = new Dictionary<string, object> { ["gold"] = 500, ["stars"] = 50 } };
					store.BuyOfferPack(Pack, "gold_pack_1", 4.99f, items, (done, msg) => { paid = done; answer = msg; });
					Assert.True(store.isIAPManagerBusy());
					Until(() => answer != null, 1500, 5);
					Assert.False(paid);
					Assert.False(store.isIAPManagerBusy());
					return answer;
				}

				Assert.Equal(PurchaseFailureReason.PaymentDeclined.ToString(), Buy());
				// Marks the pack paid for the next purchase, so the second failure comes from the
				// receipt check rather than the payment.
				StandardPurchasingModule.PayForTest(Pack);
				Assert.Equal("receipt_not_verified", Buy());
				// Gives any late crediting time to run before the balances are compared.
				HeadlessEngine.RunFrames(30);
				Assert.Equal(gold, user.GetUserBalance(CurrencyType.eGoldBars));
				Assert.Equal(stars, user.GetUserBalance(CurrencyType.eStars));
			});
		}
	}
}
