// Stand-in for Unity IAP (namespaces UnityEngine.Purchasing and .Extension): no store account on
// this phone; the store initializes on a later frame with the configured products and answers
// every purchase unpaid (OnPurchaseFailed). A paid purchase can only be built by hand
// (new PurchaseEventArgs(new Product(...))) and handed to the listener's ProcessPurchase.
using System;
using System.Collections.Generic;
using Stubs;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase;

        public Product(ProductDefinition definition, bool availableToPurchase)
        {
            this.definition = definition;
            this.availableToPurchase = availableToPurchase;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IStoreConfiguration
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(object)new PhoneStore(null);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            definitions.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            PhoneStore store = new PhoneStore(listener);
            foreach (ProductDefinition definition in builder.definitions)
            {
                store.products.all.Add(new Product(definition, true));
            }
            // Every configured product is marked available and OnInitializeFailed is never called,
            // so initialization here cannot fail.
            LaterFrames.Run(() => listener.OnInitialized(store, store));
        }
    }

    // The phone's store: every configuration and extension the callers ask for, and the controller.
    class PhoneStore : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayConfiguration
    {
        readonly IStoreListener listener;

        public ProductCollection products { get; } = new ProductCollection();

        internal PhoneStore(IStoreListener listener)
        {
            this.listener = listener;
        }

        public void InitiatePurchase(Product product)
        {
            LaterFrames.Run(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        /// <summary>
        /// This calls back true at once, inside the call, and replays nothing, while Apple's
        /// restore answers later and hands each restored purchase to ProcessPurchase.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            callback(true);
        }

        /// <summary>
        /// The key is ignored in this stub.
        /// </summary>
        public void SetPublicKey(string key)
        {
        }
    }
}
