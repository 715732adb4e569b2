/*
 * Abstracts a store backend behind string product ids: callers start it with Initialise, learn
 * readiness from OnInitialised or IsInitialised, then query names, prices and ownership, and buy
 * or restore. Purchase progress arrives through events that carry the product id, and subscribers
 * filter that id themselves.
 */
namespace RenteVio.Internal.MetaSystems
{
    using System;
    public interface IStoreImplementation
    {
        void Initialise();
        event Action OnInitialised;
        event Action<string> OnPurchaseSuccessForProduct;
        event Action<string> OnPurchaseInitiatedForProduct;
        event Action<string> OnPurchaseFinishedForProduct;
        event Action<string[]> OnProductsRestored;
        void RestorePurchases();
        bool IsInitialised { get; }
        void PurchaseProduct(string productId);
        bool CanBuyProduct(string productId);
        bool IsProductPurchased(string productId);
        bool CanBuySubscription(string productId);
        string GetProductName(string productId);
        string GetProductPriceString(string productId);
        bool IsSubscriptionActive(string productId);
    }
}
