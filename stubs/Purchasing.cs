// A plain stand-in for the app store's billing, not the store: only what IAPManager calls. It
// answers unpaid; only a test's own call may set payInTests (internal) to have it pay.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing;

public enum ProductType
{
    NonConsumable
}

public enum PurchaseProcessingResult
{
    Complete
}

public enum InitializationFailureReason
{
}

public enum PurchaseFailureReason
{
    PaymentDeclined
}

public interface IExtensionProvider
{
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

public class StandardPurchasingModule
{
    public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
}

public class ProductDefinition
{
    public string id;
    public string storeSpecificId;
}

public class Product
{
    public ProductDefinition definition;
    public bool availableToPurchase = true;

    public Product(string id) => definition = new ProductDefinition { id = id, storeSpecificId = id };
}

public class ProductCollection : List<Product>
{
    public Product WithID(string id) => Find(p => p.definition.id == id);
}

public class PurchaseEventArgs
{
    public Product purchasedProduct;
}

public class ConfigurationBuilder
{
    internal readonly ProductCollection products = new ProductCollection();

    public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

    public ConfigurationBuilder AddProduct(string id, ProductType type)
    {
        products.Add(new Product(id));
        return this;
    }
}

public static class UnityPurchasing
{
    internal static bool payInTests;

    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
    {
        var store = new Store { listener = listener, products = builder.products };
        // Calls OnInitialized at once, inside Initialize, unlike Unity IAP, which reports
        // initialization later through the listener.
        listener.OnInitialized(store, store);
    }

    class Store : IStoreController, IExtensionProvider
    {
        public IStoreListener listener;
        public ProductCollection products { get; set; }

        public void InitiatePurchase(Product product)
        {
            // No store asks for payment: it declines with PaymentDeclined unless payInTests is
            // set, and then passes the product straight to ProcessPurchase.
            if (payInTests)
            {
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
