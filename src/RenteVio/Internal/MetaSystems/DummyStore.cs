/*
 * Simulates a store with no payment backend. A serialized catalogue of ids, names and price
 * strings answers name and price queries, and buying any catalogued id immediately raises the
 * initiated, finished and success events, in that order. Initialise sets a flag shared by all
 * instances and raises OnInitialised. RestorePurchases raises OnProductsRestored with null, which
 * reports no restored ids. Products are never reported as purchased or buyable, and subscription
 * lookups go through the subscription list of MetaServices.StoreService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems
{
     /// <summary>
    /// Dummy store implementation, for development purposes or projects that still not require full monetization.
    /// </summary>
    [Serializable]
    public class DummyStore : IStoreImplementation
    {
        #region Classes
        /// <summary>
        /// One catalogue row, edited in the inspector; productPriceString is returned exactly as
        /// typed, with no currency formatting or parsing.
        /// </summary>
        [Serializable]
        public class ProductEntry
        {
            public string productId;
            public string productName;
            public string productPriceString;
        }
        #endregion


        #region Serialized Properties
        [SerializeField]
        private List<ProductEntry> productCatalog = null;
        #endregion


        #region Private Variables
        /// <summary>
        /// Static, so one Initialise call on any DummyStore makes IsInitialised true for every
        /// instance.
        /// </summary>
        private static bool initialised = false;

        /// <summary>
        /// Backing delegates for the custom event accessors below; each is null until a handler is
        /// added, hence the null-conditional invokes.
        /// </summary>
        private Action OnInitialisedDelegate;
        private Action<string> OnPurchaseSuccessForProductDelegate;
        private Action<string> OnPurchaseInitiatedForProductDelegate;
        private Action<string> OnPurchaseFinishedForProductDelegate;
        private Action<string[]> OnProductsRestoredDelegate;
        #endregion
        

        #region Public API
        public void Initialise()
        {
            initialised = true;
            OnInitialisedDelegate?.Invoke();
        }
        
        public event Action OnInitialised
        {
            // Removing before adding keeps a handler registered at most once: subscribing the same
            // method twice still yields one call per raise, and a single remove detaches it fully.
            // All five events here follow this pattern.
            add
            {
                OnInitialisedDelegate -= value;
                OnInitialisedDelegate += value;
            }
            remove => OnInitialisedDelegate -= value;
        }
        
        public event Action<string> OnPurchaseSuccessForProduct
        {
            add
            {
                OnPurchaseSuccessForProductDelegate -= value;
                OnPurchaseSuccessForProductDelegate += value;
            }
            remove => OnPurchaseSuccessForProductDelegate -= value;
        }
        
        public event Action<string> OnPurchaseInitiatedForProduct
        {
            add
            {
                OnPurchaseInitiatedForProductDelegate -= value;
                OnPurchaseInitiatedForProductDelegate += value;
            }
            remove => OnPurchaseInitiatedForProductDelegate -= value;
        }
        
        public event Action<string> OnPurchaseFinishedForProduct
        {
            add
            {
                OnPurchaseFinishedForProductDelegate -= value;
                OnPurchaseFinishedForProductDelegate += value;
            }
            remove => OnPurchaseFinishedForProductDelegate -= value;
        }
        
        public event Action<string[]> OnProductsRestored
        {
            add
            {
                OnProductsRestoredDelegate -= value;
                OnProductsRestoredDelegate += value;
            }
            remove => OnProductsRestoredDelegate -= value;
        }
        
        /// <summary>
        /// Restore purchases
        /// </summary>
        public void RestorePurchases()
        {
            // Passes null rather than an empty array; the restore handler in MetaServices returns
            // on null, so no product or subscription gets applied.
            OnProductsRestoredDelegate?.Invoke(null);
        }

        public bool IsInitialised => initialised;

        /// <summary>
        /// Initiates the purchase of an in-app product.
        /// </summary>
        /// <param name="productId">Product identifier.</param>
        public void PurchaseProduct(string productId)
        {
            // An id missing from the catalogue is ignored silently, with no log and no events.
            var product = GetProduct(productId);

            if (product != null)
            {
                Debug.Log("DummyStore - PurchaseProduct(" + productId + ")");
                // All three events fire synchronously before PurchaseProduct returns, so listeners
                // see initiated, then finished, then success for the same id.
                OnPurchaseInitiatedForProductDelegate?.Invoke(productId);
                OnPurchaseFinishedForProductDelegate?.Invoke(productId);
                OnPurchaseSuccessForProductDelegate?.Invoke(productId);
            }
        }

        /// <summary>
        /// Determined if the product whose <paramref name="productId"/> can be bought
        /// </summary>
        /// <param name="productId"></param>
        /// <returns>True is product can be bought, false if otherwise</returns>
        public bool CanBuyProduct(string productId)
        {
            // Always false; CanBuySubscription delegates here and IsSubscriptionActive delegates
            // to IsProductPurchased, which is also always false, so both are false too.
            return false;
        }

        public bool IsProductPurchased(string productId)
        {
            return false;
        }

        public bool CanBuySubscription(string productId)
        {
            return CanBuyProduct(productId);
        }

        public string GetProductName(string productId)
        {
            // Linear search; if ids are duplicated the first entry wins, and an unknown id gives
            // null instead of throwing.
            return productCatalog.Find(p => p.productId == productId)?.productName;
        }

        public string GetProductPriceString(string productId)
        {
            return productCatalog.Find(p => p.productId == productId)?.productPriceString;
        }

        public bool IsSubscriptionActive(string productId)
        {
            return IsProductPurchased(productId);
        }

        public bool AreProductIdsFromSameSubscription(string firstProductId, string secondProductId)
        {
            // An unknown first id gives null and the result is false, even if the second id is
            // also unknown, so two missing subscriptions never count as equal.
            var firstProduct = GetSubscription(firstProductId);
            return firstProduct != null && firstProduct == GetSubscription(secondProductId);
        }
        #endregion


        #region Private API
        private ProductEntry GetProduct(string productId)
        {
            return productCatalog.Find(x => x.productId == productId);
        }

        private SubscriptionData GetSubscription(string productId)
        {
            return MetaServices.StoreService.Subscriptions.FirstOrDefault(x => x.ProductId == productId);
        }
        #endregion
    }
}
