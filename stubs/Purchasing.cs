// Stand-in for Unity IAP (UnityEngine.Purchasing). Billing is a service and is not rebuilt: the
// store initializes with the builder's products and answers every purchase unpaid. Only a test's
// own call to TestPaysNextPurchase lets the next purchase go through.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        internal Product(string id) { definition = new ProductDefinition { id = id }; availableToPurchase = true; }
    }

    public class ProductCollection
    {
        internal List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IExtensionProvider { }
    public interface IPurchasingModule { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();
        /// <summary>
        /// The module argument is ignored in this stub; in Unity IAP it chooses the stores the
        /// builder configures.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped here, while Unity IAP keeps it in the product's
            // definition.
            products.all.Add(new Product(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool paysNext;

        // Stand-in-only, for tests: the next purchase is paid.
        public static void TestPaysNextPurchase() { paysNext = true; }

        internal static bool TakePayment(string productId)
        {
            bool paid = paysNext;
            paysNext = false;
            Debug.Log("[store] " + productId + (paid ? " paid" : " not paid"));
            return paid;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized runs at once, inside this call, and OnInitializeFailed is never
            // called; in Unity IAP initialization finishes later and can fail.
            listener.OnInitialized(new Store { listener = listener, collection = builder.products }, new Extensions());
        }

        class Extensions : IExtensionProvider { }

        class Store : IStoreController
        {
            internal IStoreListener listener;
            internal ProductCollection collection;
            public ProductCollection products { get { return collection; } }

            public void InitiatePurchase(Product product)
            {
                // The result of ProcessPurchase is ignored here, whereas in Unity IAP a Pending
                // result keeps the purchase open until it is confirmed.
                if (TakePayment(product.definition.id)) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }

    // A codeless purchase button: its Button's click buys productId from the same store.
    [RequireComponent(typeof(Button))]
    public class IAPButton : MonoBehaviour
    {
        [Serializable] public class OnPurchaseCompletedEvent : UnityEvent<Product> { }
        [Serializable] public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        void Awake() { GetComponent<Button>().onClick.AddListener(Purchase); }

        void Purchase()
        {
            var product = new Product(productId);
            if (UnityPurchasing.TakePayment(productId)) onPurchaseComplete.Invoke(product);
            else onPurchaseFailed.Invoke(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    // The tangles hide their data from a reader; by the project's rule this decodes nothing and
    // hands back a copy of the bytes as given.
    public static class Obfuscator
    {
        public static byte[] DeObfuscate(byte[] data, int[] order, int key) { return (byte[])data.Clone(); }
    }
}
