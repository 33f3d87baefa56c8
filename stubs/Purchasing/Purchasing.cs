// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service that initialises with the products
// added and never takes money: InitiatePurchase is recorded and answered with OnPurchaseFailed
// (UserCancelled) on the next frame. Only a test's own call, StoreStandIn.CompletePurchase, delivers a
// paid purchase (ProcessPurchase). Calls are recorded in StoreStandIn.Calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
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
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() => instance;
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		ConfigurationBuilder() { }

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.RemoveAll(p => p.id == id);
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; }
		public ProductType type { get; }
		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
	}

	public class ProductMetadata
	{
		/// <summary>The stand-in store has no prices: empty.</summary>
		public string localizedPriceString { get; } = "";
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; } = new ProductMetadata();
		internal Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class ProductCollection
	{
		public Product[] all { get; }
		internal ProductCollection(Product[] all) { this.all = all; }
		internal Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public static class UnityPurchasing
	{
		/// <summary>Initialises on the next frame: OnInitialized with the products added (OnInitializeFailed with none).</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreStandIn.Initialize(listener, builder);
		}
	}

	/// <summary>Test-facing side of the store stand-in (not part of Unity IAP).</summary>
	public static class StoreStandIn
	{
		/// <summary>Every call, in order: "Initialize id1,id2,…", "InitiatePurchase id".</summary>
		public static readonly List<string> Calls = new List<string>();
		/// <summary>The listener of the last Initialize.</summary>
		public static IStoreListener Listener { get; private set; }
		/// <summary>The controller given to OnInitialized (null until then).</summary>
		public static IStoreController Controller { get; private set; }

		static StoreStandIn()
		{
			UnityHost.ResetHooks.Add(() => { Calls.Clear(); Listener = null; Controller = null; });
		}

		/// <summary>
		/// Pays for productId: calls ProcessPurchase on the last initialised listener at once and returns its
		/// answer. The only path by which anything is paid.
		/// </summary>
		public static PurchaseProcessingResult CompletePurchase(string productId)
		{
			if (Listener == null || Controller == null) throw new InvalidOperationException("the store has not been initialised");
			var product = Controller.products.all.FirstOrDefault(p => p.definition.id == productId)
				?? throw new ArgumentException("no product " + productId + " was added to the store", nameof(productId));
			Calls.Add("CompletePurchase " + productId);
			return Listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		internal static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Calls.Add("Initialize " + string.Join(",", builder.products.Select(p => p.id)));
			Listener = listener;
			Controller = null;
			var products = builder.products.Select(d => new Product(d)).ToArray();
			UnityHost.Later(() =>
			{
				if (Listener != listener) return;
				if (products.Length == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
				var controller = new StoreController(listener, new ProductCollection(products));
				Controller = controller;
				listener.OnInitialized(controller, new Extensions());
			});
		}

		sealed class Extensions : IExtensionProvider { }

		sealed class StoreController : IStoreController
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; }
			public StoreController(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			/// <summary>Recorded; answered unpaid: OnPurchaseFailed(UserCancelled) on the next frame.</summary>
			public void InitiatePurchase(string productId)
			{
				Calls.Add("InitiatePurchase " + productId);
				var product = products.WithID(productId);
				var reason = product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.UserCancelled;
				UnityHost.Later(() => listener.OnPurchaseFailed(product, reason));
			}
		}
	}
}
