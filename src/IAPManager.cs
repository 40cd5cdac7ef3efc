/*
 * Sells one non-consumable product through Unity IAP and, once it is bought, records that in
 * PlayerPrefs and hides the no-ads button. Start asks for initialization only while no store
 * controller is held. The store answers asynchronously through OnInitialized, which saves the
 * controller and extension provider in static fields shared by every instance. BuyNoAds then asks
 * that controller to start a purchase, and the store hands the finished transaction to
 * ProcessPurchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Because these are static, they outlive this object, and a later instance's Start skips
    /// initialization.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    public static string DisableAds = "disable_ads";
    public static IAPManager Instance { get; set; }

    void Awake()
    {
        // Instance points at whichever IAPManager woke most recently.
        Instance = this;
    }

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(DisableAds, ProductType.NonConsumable);
        // The outcome arrives later in OnInitialized or OnInitializeFailed, not on return.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNoAds()
    {
        BuyProductID(DisableAds);
    }

    void BuyProductID(string productId)
    {
        // Purchases are refused until OnInitialized has stored both fields.
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);

            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, DisableAds, System.StringComparison.Ordinal))
        {
            Debug.Log("Ads Disables");
            // "Ads" set to 1 is the saved record of the purchase. The hide step needs a
            // UiController on this same GameObject.
            PlayerPrefs.SetInt("Ads", 1);
            GetComponent<UiController>().NoAds.SetActive(false);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete is returned for recognized and unrecognized products alike, so the store
        // finishes every transaction it delivers.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

}
