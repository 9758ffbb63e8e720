// Stand-in for Unity IAP (UnityEngine.Purchasing): billing answers unpaid. Initialize hands the listener a
// controller with the products it was given; a purchase fails (PaymentDeclined) unless a test's own call has set
// StandInBilling.Paid, and then ProcessPurchase gets the product with a receipt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum AppStore { NotSpecified, GooglePlay, AppleAppStore }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    /// <summary>The billing answer for purchases: unpaid unless a test sets Paid.</summary>
    public static class StandInBilling
    {
        public static bool Paid { get; set; }
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class IDs : Dictionary<string, string> { }

    public class PayoutDefinition
    {
        public string typeString = "";
        public string subtype = "";
        public double quantity;
        public string data = "";
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
        public bool enabled => true;
        public IEnumerable<PayoutDefinition> payouts => null;
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; } = "";
        public string localizedDescription { get; internal set; } = "";
        /// <summary>
        /// The metadata here is fixed at USD, a price of 0 and empty strings. Unity IAP fills it
        /// from the store's product data.
        /// </summary>
        public string isoCurrencyCode => "USD";
        public decimal localizedPrice => 0m;
        public string localizedPriceString => "";
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase => true;
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product[] all => list.ToArray();
        public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class PurchaseFailureDescription
    {
        public string message { get; internal set; }
    }

    public interface IStoreExtension { }
    public interface IGooglePlayStoreExtensions : IStoreExtension { }
    public interface ITransactionHistoryExtensions : IStoreExtension
    {
        string GetLastStoreSpecificPurchaseErrorCode();
        PurchaseFailureDescription GetLastPurchaseFailureDescription();
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product, string payload);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
        public AppStore appStore => AppStore.GooglePlay;
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The storeIDs argument is ignored and the store-specific id is always the plain id.
            // Unity IAP takes that id from the map for the active store.
            products.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// The listener gets OnInitialized at once, inside this call, and never gets
        /// OnInitializeFailed. Unity IAP initializes asynchronously and can report a failure.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener);
            store.products.list.AddRange(builder.products);
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, ITransactionHistoryExtensions, IGooglePlayStoreExtensions
        {
            readonly IStoreListener listener;
            string lastError;
            int transactions;

            public Store(IStoreListener listener) { this.listener = listener; }

            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product, string payload)
            {
                if (!StandInBilling.Paid)
                {
                    lastError = "payment declined";
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = "T" + (++transactions);
                product.receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"" + payload + "\"}";
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }

            /// <summary>
            /// This does nothing here. In Unity IAP it completes a purchase that ProcessPurchase
            /// left Pending.
            /// </summary>
            public void ConfirmPendingPurchase(Product product) { }
            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
            public string GetLastStoreSpecificPurchaseErrorCode() => lastError;
            public PurchaseFailureDescription GetLastPurchaseFailureDescription() => lastError == null ? null : new PurchaseFailureDescription { message = lastError };
        }
    }
}
