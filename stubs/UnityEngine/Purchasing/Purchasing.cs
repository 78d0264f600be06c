// Stand-in for Unity IAP (UnityEngine.Purchasing, UnityEngine.Purchasing.Extension): a billing service that answers unpaid; every purchase fails.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    /// <summary>A store module given to ConfigurationBuilder.Instance.</summary>
    public interface IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum FakeStoreUIMode
    {
        StandardUser
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        UserCancelled,
        PaymentDeclined,
        Unknown
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable,
        AppNotKnown
    }

    /// <summary>The store module. The stand-in store declines every payment.</summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public FakeStoreUIMode useFakeStoreUIMode { get; set; }

        public static StandardPurchasingModule Instance()
        {
            return s_Instance;
        }
    }

    /// <summary>The products to sell, gathered before UnityPurchasing.Initialize.</summary>
    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        internal List<ProductDefinition> ProductList
        {
            get { return m_Products; }
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>Adds a product; a second product with the same id replaces the first.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_Products.RemoveAll(p => p.id == id);
            m_Products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    /// <summary>The catalog file of the IAP editor; the project ships none, so it is empty.</summary>
    public class ProductCatalog
    {
        public static ProductCatalog LoadDefaultCatalog()
        {
            return new ProductCatalog();
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
            enabled = true;
        }

        public string id { get; private set; }

        public string storeSpecificId { get; private set; }

        public ProductType type { get; private set; }

        public bool enabled { get; private set; }
    }

    /// <summary>Store texts of a product. The stand-in store knows no prices.</summary>
    public class ProductMetadata
    {
        internal ProductMetadata(string title)
        {
            localizedTitle = title;
        }

        public string localizedTitle { get; private set; }
    }

    /// <summary>A product of the store; a transaction id exists only after a paid purchase (there is none).</summary>
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // The title is just the product id, where Unity IAP fills the metadata with the
            // store's own title once the store has initialized.
            metadata = new ProductMetadata(definition.id);
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }

        public bool availableToPurchase { get; private set; }

        /// <summary>
        /// Nothing sets it, so it stays null here; Unity IAP fills it after a purchase or a
        /// restore.
        /// </summary>
        public string transactionID { get; private set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> m_Products;

        internal ProductCollection(List<Product> products)
        {
            m_Products = products;
        }

        public Product[] all
        {
            get { return m_Products.ToArray(); }
        }

        /// <summary>The product with this id, or null.</summary>
        public Product WithID(string id)
        {
            return m_Products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        /// <summary>
        /// No member sets it, so it stays null here; in Unity IAP it holds the product that was
        /// bought.
        /// </summary>
        public Product purchasedProduct { get; private set; }
    }

    /// <summary>What the game implements to hear from the store.</summary>
    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);

        void OnPurchaseFailed(Product i, PurchaseFailureReason p);

        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);

        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }

    public interface IGooglePlayStoreExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    /// <summary>Starts the store: on a later frame the listener gets OnInitialized with the products added to the builder.</summary>
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<ProductDefinition> definitions = new List<ProductDefinition>(builder.ProductList);
            Debug.Log("[Unity IAP stand-in] Initialize with " + definitions.Count + " products");
            StandInScheduler.Later(1, () =>
            {
                if (definitions.Count == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                StandInStore store = new StandInStore(listener, definitions);
                listener.OnInitialized(store, store);
            });
        }
    }

    /// <summary>
    /// The stand-in store: controller and extensions at once. A purchase is answered on a later
    /// frame: refused (OnPurchaseFailed PurchasingUnavailable: no store here). Restoring finds nothing (false).
    /// </summary>
    internal sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions
    {
        private readonly IStoreListener m_Listener;
        private readonly ProductCollection m_Products;
        private bool m_Purchasing;

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            m_Listener = listener;
            m_Products = new ProductCollection(definitions.ConvertAll(d => new Product(d)));
        }

        public ProductCollection products
        {
            get { return m_Products; }
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null || m_Products.WithID(product.definition.id) != product)
            {
                StandInScheduler.Later(1, () => m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            if (m_Purchasing)
            {
                StandInScheduler.Later(1, () => m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                return;
            }
            m_Purchasing = true;
            Debug.Log("[Unity IAP stand-in] InitiatePurchase " + product.definition.id + " (unpaid)");
            StandInScheduler.Later(1, () =>
            {
                m_Purchasing = false;
                m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
            });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T extension ? extension : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            StandInScheduler.Later(1, () =>
            {
                if (callback != null)
                {
                    callback(false);
                }
            });
        }

        /// <summary>
        /// Empty body: the callback is dropped and never called, whereas Unity IAP calls it for
        /// purchases that Apple defers, such as Ask to Buy.
        /// </summary>
        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
        }
    }
}
