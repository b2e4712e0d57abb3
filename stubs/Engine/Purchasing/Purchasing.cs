// Stands in for Unity IAP (UnityEngine.Purchasing, old IStoreListener shape): a fake store.
// Initialize hands the listener a controller with the builder's products; a purchase fails unless a test
// sets FakeStore.paysForTests, in which case ProcessPurchase gets the product with a receipt.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }

    public abstract class AbstractPurchasingModule : IPurchasingModule { }

    public class StandardPurchasingModule : AbstractPurchasingModule
    {
        /// <summary>
        /// Each call returns a new module, while Unity's Instance() hands back a single shared
        /// module.
        /// </summary>
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; private set; }
        public string isoCurrencyCode { get; private set; }

        public ProductMetadata(decimal localizedPrice, string isoCurrencyCode)
        {
            this.localizedPrice = localizedPrice;
            this.isoCurrencyCode = isoCurrencyCode;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // Every product is priced at 1 USD here, whereas Unity fills the metadata from the
            // store's own answer.
            metadata = new ProductMetadata(1m, "USD");
        }
    }

    public class ProductCollection
    {
        readonly List<Product> products;

        internal ProductCollection(List<Product> products) { this.products = products; }

        public Product WithID(string id) { return products.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // The modules passed in are ignored; the builder only collects the products added to
            // it.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product, string payload);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Initialization succeeds at once, in the same call, with every added product, so
            // OnInitializeFailed is never raised; Unity finishes later, after the store answers,
            // and can fail.
            var store = new FakeStore(listener, builder.products.ConvertAll(d => new Product(d)));
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>The store behind UnityPurchasing: it declines every purchase unless a test sets paysForTests.</summary>
    public class FakeStore : IStoreController, IExtensionProvider
    {
        /// <summary>False by default; set only by a test's own call.</summary>
        public static bool paysForTests;

        readonly IStoreListener listener;

        internal FakeStore(IStoreListener listener, List<Product> products)
        {
            this.listener = listener;
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product, string payload)
        {
            if (!paysForTests)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                return;
            }
            product.receipt = System.Text.Json.JsonSerializer.Serialize(new { Store = "fake", TransactionID = Guid.NewGuid().ToString("N"), Payload = payload });
            // The PurchaseProcessingResult returned by the listener is dropped, so returning
            // Pending has no effect here; Unity keeps a pending purchase and delivers it again
            // until it is confirmed.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }
}
