/*
 * Wraps static in-app store calls behind IStoreImplementation. Initialise attaches the restore and
 * store-ready handlers and then starts the store; when the ready callback arrives, IsInitialised
 * becomes true and OnInitialised is raised. Each PurchaseProduct call attaches relays that pass
 * the store's initiated, success and finished callbacks on as product-id strings. Each relay
 * detaches itself after it fires. Lookups for names, prices, ownership and subscriptions go
 * straight to the static managers, with fallback values when no product data is found.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems
{
    /// <summary>
    /// Adapts the static InAppShopManager and NornemexInAppStore calls to IStoreImplementation,
    /// relaying store callbacks as product-id events.
    /// </summary>
    [Serializable]
    public class NornemexStoreImplementation : IStoreImplementation
    {
        public event Action OnInitialised;

        public event Action<string[]> OnProductsRestored;

        /// <summary>
        /// Turns the restored products into their ids, in the same order, and then raises
        /// OnProductsRestored.
        /// </summary>
        private void NornemexStoreOnOnPurchasesRestored(NornemexBelly.IAP.Product[] obj)
        {
            Debug.Log($" InAppShopManager.PurchasesRestored ");
            OnProductsRestored?.Invoke(obj.Select(x => x.productId).ToArray());
        }

        public event Action<string> OnPurchaseSuccessForProduct;

        public event Action<string> OnPurchaseInitiatedForProduct;

        private void PurchaseInitiatedForProduct(NornemexBelly.IAP.Product obj)
        {
            Debug.Log($" InAppShopManager.PurchaseInitiatedForProduct {obj.productId}");
            OnPurchaseInitiatedForProduct?.Invoke(obj.productId);
                   
            // The relay detaches itself after one call, so only the first initiated callback after
            // a PurchaseProduct call is passed on. Later ones reach this class only after the next
            // purchase attaches the relay again.
            InAppShopManager.PurchaseInitiatedForProduct -= PurchaseInitiatedForProduct;
        }

        private void PurchaseSuccessForProduct(NornemexBelly.IAP.Product obj)
        {
            Debug.Log($" InAppShopManager.PurchaseSuccessForProduct {obj.productId}");
            OnPurchaseSuccessForProduct?.Invoke(obj.productId);
                   
            InAppShopManager.PurchaseSuccessForProduct -= PurchaseSuccessForProduct;
        }

        public event Action<string> OnPurchaseFinishedForProduct;

        private void PurchaseFinishedForProduct(NornemexBelly.IAP.Product obj)
        {
            Debug.Log($" InAppShopManager.PurchaseFinishedForProduct {obj.productId}");
            OnPurchaseFinishedForProduct?.Invoke(obj.productId);
            
            InAppShopManager.PurchaseFinishedForProduct -= PurchaseFinishedForProduct;
        }

        public void RestorePurchases()
        {
            InAppShopManager.RestorePurchases();
        }

        /// <summary>
        /// Set only by OnStoreInitialize, so it stays false until the store manager reports that it
        /// is ready.
        /// </summary>
        public bool IsInitialised { get; private set; }

        private void OnStoreInitialize()
        {
            IsInitialised = true;
            OnInitialised?.Invoke();
        }
        
        /// <summary>
        /// Handlers are attached before NornemexInAppStore.Initialise runs, so a ready callback
        /// raised by that call is not missed. Nothing removes them first, so a second call attaches
        /// each handler again.
        /// </summary>
        public void Initialise()
        {
            InAppShopManager.PurchasesRestored += NornemexStoreOnOnPurchasesRestored;
            NornemexInAppStoreManager.OnStoreInitialize += OnStoreInitialize;
            NornemexInAppStore.Initialise();
        }

        public void PurchaseProduct(string productId)
        {
            // The relays detach themselves once they fire, so each purchase attaches them again;
            // removing first keeps one copy of a relay left attached by an earlier purchase.
            InAppShopManager.PurchaseInitiatedForProduct -= PurchaseInitiatedForProduct;
            InAppShopManager.PurchaseInitiatedForProduct += PurchaseInitiatedForProduct;
            InAppShopManager.PurchaseSuccessForProduct -= PurchaseSuccessForProduct;
            InAppShopManager.PurchaseSuccessForProduct += PurchaseSuccessForProduct;
            InAppShopManager.PurchaseFinishedForProduct -= PurchaseFinishedForProduct;
            InAppShopManager.PurchaseFinishedForProduct += PurchaseFinishedForProduct;
            InAppShopManager.BuyProduct(productId);
        }

        /// <summary>
        /// True only when GetConsumableProduct returns a non-null entry for the id.
        /// </summary>
        public bool CanBuyProduct(string productId)
        {
            var consumable = InAppShopManager.GetConsumableProduct(productId);
            return (consumable != null);
        }

        public bool IsProductPurchased(string productId)
        {
            return InAppShopManager.IsPurchased(productId);
        }

        public bool CanBuySubscription(string productId)
        {
            var subscription = InAppShopManager.GetSubscription(productId);
            return (subscription != null);
        }

        public string GetProductName(string productId)
        {
            var product = InAppShopManager.GetProductData(productId);
            if (product != null)
            {
                return product.displayName;
            }
            // With no product data, the raw id is returned as the display name.
            return productId;
        }

        public string GetProductPriceString(string productId)
        {
            var product = InAppShopManager.GetProductData(productId);
            if (product != null)
            {
                return product.price;
            }
            // Placeholder price shown when no product data is found.
            return "$?.??";
        }

        public bool IsSubscriptionActive(string productId)
        {
            return NornemexInAppStore.CheckSubscription(productId);
        }
        
        public bool AreProductIdsFromSameSubscription(string firstProductId, string secondProductId)
        {
            // Two ids count as the same subscription when both are in Subscriptions and the first
            // one's Tags contain the second one's first tag. The order of the arguments matters:
            // tags ["gold","monthly"] against ["gold"] match, but ["monthly"] against
            // ["gold","monthly"] do not, because "gold" is not in ["monthly"].
            var subscriptions = InAppShopManager.Subscriptions;
            var allProducts = subscriptions.Select( x => x.ProductId).ToList();

            bool isFirstIdcontained = allProducts.Contains(firstProductId);
            bool isSecondIdcontained = allProducts.Contains(secondProductId);

            if (isFirstIdcontained || isSecondIdcontained)
            {
                var firstSubscriptionData = subscriptions
                    .FirstOrDefault(x => x.ProductId == firstProductId);
                
                var secondSubscriptionData = subscriptions
                    .FirstOrDefault(x => x.ProductId == secondProductId);

                if (firstSubscriptionData != null)
                {
                    if (secondSubscriptionData != null)
                    {
                        // If the second entry has no tags, FirstOrDefault yields the default
                        // value, which matches only an equal entry in the first list.
                        return firstSubscriptionData.Tags.Exists(x => x == secondSubscriptionData.Tags.FirstOrDefault());
                    }
                    else
                    {
                        // Only the first id is a subscription, so the two ids cannot share one.
                        return false;
                    }
                }
                else
                {
                    if (secondSubscriptionData != null)
                    {
                        return false;                        
                    }
                    else
                    {
                        // None of them are contained, we do not need to do any more checks
                        return false;
                    }
                }
            }
            else
            {
                // None of them are contained, we do not need to do any more checks
                return false;
            }
        }
    }
}
