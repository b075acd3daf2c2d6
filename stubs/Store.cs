// Stand-in for the engine's in-app purchasing (UnityEngine.Purchasing) and the app store behind
// it. The store knows the products it was configured with, has no receipts and no prices, and
// answers every purchase unpaid. Only a test's own call of the internal Pay makes it pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; } = "";
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool hasReceipt { get; internal set; }
	}

	public class ProductCollection
	{
		internal List<Product> m_products = new List<Product>();
		public Product WithID(string id) { return m_products.FirstOrDefault(p => p.definition.id == id); }
		public Product[] all { get { return m_products.ToArray(); } }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection m_products = new ProductCollection();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			m_products.m_products.Add(new Product { definition = new ProductDefinition { id = id, type = type }, metadata = new ProductMetadata() });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static Store s_store;
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			s_store = new Store { listener = listener, products = builder.m_products };
			// OnInitialized runs before Initialize returns, whereas the engine reports it later.
			listener.OnInitialized(s_store, s_store);
		}

		/// <summary>For a test's own call only: the store takes the payment and hands the purchase over.</summary>
		internal static void Pay(string productId)
		{
			Product p = s_store.products.WithID(productId);
			p.hasReceipt = true;
			Console.WriteLine("[store] " + productId + " paid");
			// The listener's result is not used: a Pending answer is not kept for later
			// confirmation, as it is in the engine.
			s_store.listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
		}

		class Store : IStoreController, IExtensionProvider
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }
			public void InitiatePurchase(string productId)
			{
				Product p = products.WithID(productId);
				if (p == null)
				{
					Console.WriteLine("[store] " + productId + " is not for sale");
					// The product handed over is a new one that is not in the collection.
					listener.OnPurchaseFailed(new Product { definition = new ProductDefinition { id = productId }, metadata = new ProductMetadata() }, PurchaseFailureReason.ProductUnavailable);
					return;
				}
				Console.WriteLine("[store] purchase of " + productId + " refused: not paid");
				listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
