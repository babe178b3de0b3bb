// Stand-in for Unity IAP (UnityEngine.Purchasing), plainly, with only what is called. It is a
// billing stand-in: every purchase is declined as unpaid unless a test made that product pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> m_ids = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_ids.Add(id);
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
        public string localizedDescription { get; internal set; } = "";
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
    }

    public class ProductCollection
    {
        public Product[] all { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Makes the builder's products, with metadata from StandInStore's catalog, and reports the
        /// store ready at once.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInController(listener, builder.m_ids);
            Console.WriteLine("[store] initialized with " + builder.m_ids.Count + " products");
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The stand-in billing service: the product catalog (like the store console's) and the products
    /// that pay. None pays unless a test called AcceptPayment; the example program never does.
    /// </summary>
    public static class StandInStore
    {
        internal static readonly Dictionary<string, ProductMetadata> s_catalog = new Dictionary<string, ProductMetadata>();
        internal static readonly HashSet<string> s_paying = new HashSet<string>();

        public static void SetProduct(string id, string price, string description)
        {
            s_catalog[id] = new ProductMetadata { localizedPriceString = price, localizedDescription = description };
        }

        /// <summary>
        /// For tests only: purchases and restores of this product pay from now on.
        /// </summary>
        public static void AcceptPayment(string productId)
        {
            s_paying.Add(productId);
        }

        /// <summary>
        /// For tests: empties the catalog and the products that pay.
        /// </summary>
        public static void Reset()
        {
            s_catalog.Clear();
            s_paying.Clear();
        }
    }

    internal class StandInController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener m_listener;

        public StandInController(IStoreListener listener, List<string> ids)
        {
            m_listener = listener;
            products = new ProductCollection
            {
                all = ids.Select(id => new Product
                {
                    definition = new ProductDefinition { id = id },
                    metadata = StandInStore.s_catalog.TryGetValue(id, out var metadata) ? metadata : new ProductMetadata()
                }).ToArray()
            };
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(string productId)
        {
            var product = products.all.FirstOrDefault(p => p.definition.id == productId);
            if (product == null)
            {
                Console.WriteLine("[store] unknown product " + productId);
            }
            else if (StandInStore.s_paying.Contains(productId))
            {
                Console.WriteLine("[store] " + productId + " paid");
                m_listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            else
            {
                Console.WriteLine("[store] " + productId + " unpaid: payment declined");
                m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public T GetExtension<T>()
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Console.WriteLine("[store] restoring purchases");
            foreach (var product in products.all.Where(p => StandInStore.s_paying.Contains(p.definition.id)))
            {
                Console.WriteLine("[store] " + product.definition.id + " restored");
                m_listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            callback(true);
        }
    }
}
