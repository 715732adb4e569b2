// Stand-in for the Homa store engine (Homa.StoreEngine.RenteVio.Runtime): the interface a store adapter
// (e.g. RevenueCatStoreImp) implements; its results come back as the events.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Homa.StoreEngine.RenteVio.Runtime
{
    public interface IStore
    {
        event Action OnStoreInitialized;
        event Action OnStoreInitializeFailed;
        event Action<Product> OnStorePurchaseSuccessForProduct;
        event Action<Error, Product> OnStorePurchaseFailedWithError;
        event Action<Product[]> OnStoreProductsRetrieved;
        event Action<Product[]> OnStoreRestorePurchasesResult;
        event Action<Product> OnStoreSubscriptionUpdateSuccessWithProduct;
        event Action<Error, Product> OnStoreSubscriptionUpdateFailedWithError;

        void Initialize(List<Catalog.Product> products);
        void SetDebugEnabled(bool debug);
        void PurchaseProduct(Product product);
        void UpdateSubscription(Product oldProduct, Product newProduct,
            HomaStore.HomaStoreProrationMode prorationMode = HomaStore.HomaStoreProrationMode.UnknownSubscriptionUpgradeDowngradePolicy);
        void RestorePurchases();
        Dictionary<string, Product> GetProducts();
        Product GetProduct(string productId);
        void AddDynamicProductsToCatalog(ProductSimpleDefinition[] products);
        Task GetManagedProductsOfType(string[] productIds, ProductType productType);
        Task GetSubscriptionProducts(string[] productIds);
    }
}
