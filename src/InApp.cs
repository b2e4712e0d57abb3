/*
 * Runs Unity IAP purchases and reports each result through a single shared InAppBuyer that callers
 * yield on. Start fetches the server's store list and registers every product id as consumable.
 * The Unity IAP callbacks then store the controller and extensions in statics, so initialisation
 * holds across instances. A purchase needs CreateWorker first. BuyProduct or the purchase
 * callbacks then set the worker's error or its done flag and receipt, and ReleaseWorker frees the
 * slot for the next purchase.
 */
using Galrarel;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppBuyer : CustomYieldInstruction
{
    public bool done = false;
    public string error = null;
    public string payload;
    public string data;

    public bool isError
    {
        get
        {
            return string.IsNullOrEmpty(error) == false;
        }
    }

    /// <summary>
    /// A yielding coroutine resumes as soon as either an error is recorded or the purchase is
    /// marked done.
    /// </summary>
    public override bool keepWaiting
    {
        get
        {
            return isError == false && done == false;
        }
    }
}

public class InApp : MonoBehaviour, IStoreListener
{
    static IStoreController controller;
    static IExtensionProvider extensions;
    /// <summary>
    /// Only one purchase can be in flight. CreateWorker refuses with null while this is set.
    /// </summary>
    static InAppBuyer worker;

    public bool inited
    {
        get { return controller != null && extensions != null; }
    }

    IEnumerator Start()
    {
        if (inited)
        {
            yield break;
        }

        // The network check and the store list come first, because products can only be registered
        // once the server's id list is known.
        yield return NetworkCheck.Check();

        var req = Reef.GetStoreList();
        yield return req;

        if (req.isError)
        {
            yield return SessionCheck.Check(req.errorCode);
            yield break;
        }

        Initialize(req.response.list);
    }
    
    void Initialize(List<StoreItemResponse> products)
    {
        if (inited)
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (StoreItemResponse p in products)
        {
            builder.AddProduct(p.product_id, ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        InApp.controller = controller;
        InApp.extensions = extensions;
    }

    public static InAppBuyer CreateWorker(string payload)
    {
        if (worker != null)
        {
            return null;
        }

        worker = new InAppBuyer();
        worker.payload = payload;

        return worker;
    }

    public static void ReleaseWorker()
    {
        worker = null;
    }

    public void BuyProduct(string productId, string payload)
    {
        if (!inited)
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            // Setting error ends the caller's wait at once, since keepWaiting turns false.
            worker.error = "BuyProductID FAIL. Not initialized.";
            return;
        }

        Product product = controller.products.WithID(productId);
        if (product == null)
        {
            Debug.LogWarning(string.Format("BuyProductID FAIL. Not purchasing product : '{0}'", productId));
            worker.error = "BuyProductID FAIL. Not purchasing product";
            return;
        }

        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
        // The outcome comes back later, through ProcessPurchase or OnPurchaseFailed.
        controller.InitiatePurchase(product, payload);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogWarning("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        if (worker != null)
        {
            // The failure reason's enum name becomes the error text, which also releases anyone
            // waiting on the worker.
            worker.error = p.ToString();
            Debug.Log(worker.error);
        }

        Debug.LogWarning(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", i.definition.storeSpecificId, p));
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        AdjustHelper.SetRevenue(e.purchasedProduct.metadata.localizedPrice, e.purchasedProduct.metadata.isoCurrencyCode);

        if (worker != null)
        {
            worker.done = true;
            worker.data = e.purchasedProduct.receipt;
        }

        // Returning Complete finishes the transaction straight away. The receipt left in
        // worker.data is the only record handed to the caller.
        return PurchaseProcessingResult.Complete;
    }
}
