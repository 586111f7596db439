/*
 * Runs in-app purchases through Unity IAP for the products listed in the inspector array
 * ProductManager. Start initializes the store once, and because the controller and extension
 * provider are static, later instances reuse them. Buy methods pick a product by fixed index and
 * start a purchase only when the store is ready and the product is available. Store callbacks
 * invoke the matching entry's OnSuccess or OnFail events and report the outcome to analytics and
 * Facebook.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour,IStoreListener
{
    private static IStoreController m_StoreController;          				// The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider;	            	// The store-specific Purchasing subsystems.

    /// <summary>
    /// Order matters: the Buy methods read indices 0 to 8, so the array needs at least nine entries
    /// in that order, or they throw IndexOutOfRangeException.
    /// </summary>
    public ProductList2048[] ProductManager;

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    private void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (ProductList2048 product in ProductManager)
        {
            builder.AddProduct(product.ProductID, product.Type);
        }

        // Initialization completes asynchronously; the controller arrives later in OnInitialized,
        // and purchase requests made before then are dropped.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buyx5Clean()
    {
        BuyItems (ProductManager [0]);
    }

    public void Buyx5magic()
    {
        BuyItems (ProductManager [1]);
    }

    public void Buyx5undo()
    {
        BuyItems (ProductManager [2]);
    }

    public void Buyx25Clean()
    {
        BuyItems (ProductManager [3]);
    }

    public void Buyx25magic()
    {
        BuyItems (ProductManager [4]);
    }

    public void Buyx25Undo()
    {
        BuyItems (ProductManager [5]);
    }

    public void Buyx25all()
    {
        BuyItems (ProductManager [6]);
    }

    public void RemoveADs()
    {
        BuyItems (ProductManager [7]);
    }

    public void BuyUnlockAge()
    {
        BuyItems (ProductManager [8]);
    }

    public void BuyItems(ProductList2048 product)
    {
        BuyProductID(product.ProductID);
    }

    void BuyProductID(string productId)
    {
        // If the store is not ready, or the ID is unknown or unavailable, the request is silently
        // ignored.
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                MyGA.ReportPurchaseClicked(productId);
                m_StoreController.InitiatePurchase(product);
            }
        }
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {

    }


    /// <summary>
    /// Every entry whose ProductID matches fires its OnSuccess, so duplicate IDs fire several
    /// times. Returning Complete tells Unity IAP the purchase is finished and need not be delivered
    /// again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        foreach (ProductList2048 product in ProductManager)
        {
            if (product.ProductID == e.purchasedProduct.definition.id && product.OnSuccess != null)
            {
                product.OnSuccess.Invoke();
            }
        }
        MyGA.ReportPurchaseCompleted(e.purchasedProduct.definition.id);
        Facebook.Unity.FB.LogAppEvent("Purchase Completed: " + e.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        foreach (ProductList2048 product in ProductManager)
        {
            if (product.ProductID == i.definition.id && product.OnFail != null)
            {
                product.OnFail.Invoke();
            }
        }
        MyGA.ReportPurchaseFailed(i, p);
        Facebook.Unity.FB.LogAppEvent("Purchase Failed: " + i.definition.id + " .Cause: " + p);
    }
}
