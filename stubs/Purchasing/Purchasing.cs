// Stand-in for Unity IAP (UnityEngine.Purchasing): initialising succeeds with the products the game adds; every purchase fails unpaid and restore finds nothing, unless a test's own call (PayForTest) pays for a product.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IPurchasingModule { }

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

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
		void InitiatePurchase(string productId);
		void ConfirmPendingPurchase(Product product);
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
	}

	// No store answers here, so a product has no store price or texts.
	public class ProductMetadata
	{
		public string localizedPriceString { get { return string.Empty; } }
		public string localizedTitle { get { return string.Empty; } }
		public string localizedDescription { get { return string.Empty; } }
		public string isoCurrencyCode { get { return string.Empty; } }
		public decimal localizedPrice { get { return 0m; } }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get { return true; } }
		public bool hasReceipt { get { return receipt != null; } }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }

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

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			if (definitions.Find(d => d.id == id) == null)
				definitions.Add(new ProductDefinition(id, id, type));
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
			PurchasingCallbacks.Later(() => listener.OnInitialized(controller, controller));
		}
	}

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

		public T GetExtension<T>() where T : IStoreExtension
		{
			return default(T);
		}

		public void InitiatePurchase(string productId)
		{
			Product product = products.WithID(productId);
			if (product == null)
				PurchasingCallbacks.Later(() => listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable));
			else
				InitiatePurchase(product);
		}

		public void InitiatePurchase(Product product)
		{
			if (product != null && StandardPurchasingModule.paidForTest.Remove(product.definition.id))
			{
				product.transactionID = "test-" + (++transactions);
				product.receipt = "{\"Store\":\"TestStore\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
				PurchasingCallbacks.Later(() => listener.ProcessPurchase(new PurchaseEventArgs(product)));
			}
			else
				PurchasingCallbacks.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
		}

		public void ConfirmPendingPurchase(Product product) { }
	}
}
