// Stand-in for Unity IAP (UnityEngine.Purchasing): initialising succeeds with the products the game adds; every purchase fails unpaid and restore finds nothing, unless a test's own call (PayForTest) pays for a product.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Initialize turns each id added to the ConfigurationBuilder into a Product and hands the
	/// StoreController to the listener on the next frame. PayForTest puts an id in paidForTest, and
	/// InitiatePurchase removes it, so each PayForTest call pays for one purchase. That purchase
	/// gets a receipt numbered by the controller's own counter.
	/// </summary>
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IPurchasingModule { }

	public interface IExtensionProvider { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void ConfirmPendingPurchase(Product product);
	}

	public class ProductDefinition
	{
		public string id { get; private set; }

		internal ProductDefinition(string id)
		{
			this.id = id;
		}
	}

	// No store answers here, so a product has no store price or texts.
	public class ProductMetadata
	{
		public string localizedPriceString { get { return string.Empty; } }
		public string isoCurrencyCode { get { return string.Empty; } }
		public decimal localizedPrice { get { return 0m; } }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool hasReceipt { get { return receipt != null; } }
		public string receipt { get; internal set; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			metadata = new ProductMetadata();
		}
	}

	public class ProductCollection
	{
		readonly Product[] m_all;

		internal ProductCollection(Product[] all)
		{
			m_all = all;
		}

		public Product[] all { get { return m_all; } }

		public Product WithID(string id)
		{
			return Array.Find(m_all, p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		/// <summary>
		/// The modules are ignored, unlike Unity IAP, where they choose the store.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		/// <summary>
		/// The product type is dropped, while Unity IAP keeps it in the product's definition.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			if (definitions.Find(d => d.id == id) == null)
				definitions.Add(new ProductDefinition(id));
			return this;
		}
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		internal static readonly HashSet<string> paidForTest = new HashSet<string>();

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}

		/// <summary>
		/// A test's own call, the only way a purchase is paid: the next purchase of this product
		/// goes through with a receipt.
		/// </summary>
		public static void PayForTest(string productId)
		{
			paidForTest.Add(productId);
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Product[] all = builder.definitions.ConvertAll(d => new Product(d)).ToArray();
			StoreController controller = new StoreController(listener, new ProductCollection(all));
			HeadlessEngine.NextFrame(() => listener.OnInitialized(controller, controller));
		}
	}

	// The store's answers reach the game's listener on the next frame.
	internal class StoreController : IStoreController, IExtensionProvider
	{
		readonly IStoreListener listener;
		int transactions;

		internal StoreController(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		public ProductCollection products { get; private set; }

		public void InitiatePurchase(Product product)
		{
			if (product != null && StandardPurchasingModule.paidForTest.Remove(product.definition.id))
			{
				product.receipt = "{\"Store\":\"TestStore\",\"TransactionID\":\"test-" + (++transactions) + "\",\"Payload\":\"\"}";
				HeadlessEngine.NextFrame(() => listener.ProcessPurchase(new PurchaseEventArgs(product)));
			}
			else
				HeadlessEngine.NextFrame(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
		}

		/// <summary>
		/// Does nothing, whereas Unity IAP finishes the pending transaction with the store.
		/// </summary>
		public void ConfirmPendingPurchase(Product product) { }
	}
}
