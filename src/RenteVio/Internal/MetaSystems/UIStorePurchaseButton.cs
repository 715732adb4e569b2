/*
 * Purchase button bound to one store product. A click buys it through the current store. The
 * store's initialised and purchase-finished events re-apply the product and refresh whether the
 * button is clickable and which of the purchased and not-purchased objects is shown. Swapping the
 * product updates the same visuals plus the name and price texts. Awake requires
 * MetaServices.StoreService and its Store to be non-null.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using RenteVio.Internal.Utilities.Attributes;

namespace RenteVio.Internal.MetaSystems
{
    [RequireComponent(typeof(Button))]
    public class UIStorePurchaseButton : ProductContainerBase<StoreProductData>
    {
        private Button _button = null;
        
        [SerializeField]
        [Separator(Title = "UI")]
        private GameObject purchasedState = null;
        [SerializeField]
        private GameObject notPurchasedState = null;
        [SerializeField]
        private TextMeshProUGUI productName = null;
        [SerializeField]
        private TextMeshProUGUI priceText = null;

        /// <summary>
        /// Caches the Button before any refresh, since OnProductChanged does nothing while _button
        /// is null.
        /// </summary>
        private void Awake()
        {
            _button = GetComponent<Button>();
            _button.onClick.AddListener(Purchase);
            
            MetaServices.StoreService.Store.OnPurchaseFinishedForProduct += OnProductPurchased;
            MetaServices.StoreService.Store.OnInitialised += OnStoreInitialized;
        }

        private void OnDestroy()
        {
            _button.onClick.RemoveListener(Purchase);

            // Store may be unset when the object is destroyed, so unsubscribing is guarded.
            if (MetaServices.StoreService.Store != null)
            {
                MetaServices.StoreService.Store.OnPurchaseFinishedForProduct -= OnProductPurchased;
                MetaServices.StoreService.Store.OnInitialised -= OnStoreInitialized;
            }
        }

        /// <summary>
        /// With a store that raises its events synchronously, OnProductPurchased has already
        /// refreshed by the time RefreshState runs here, so the refresh happens twice.
        /// </summary>
        private void Purchase()
        {
            if (Product != null)
            {
                // Purchase Product from Store Implementation
                MetaServices.StoreService.Store.PurchaseProduct(Product.ProductId);
                
                // Refresh state visuals
                RefreshState();
            }
        }

        private void OnStoreInitialized()
        {
            RefreshProduct();
        }

        /// <summary>
        /// The id is not compared, so every listening button refreshes after any purchase finishes.
        /// </summary>
        private void OnProductPurchased(string productId)
        {
            RefreshProduct();
        }

        private void RefreshProduct()
        {
            if (Product != null)
            {
                Product.Apply();
            }

            RefreshState();
        }
        
        /// <summary>
        /// Shows the purchased object only when a product is set and purchased; the not-purchased
        /// object gets the opposite state. With no product, the button stays clickable and only the
        /// not-purchased object is shown. Nothing changes until the store is initialised.
        /// </summary>
        private void RefreshState()
        {
            // Ignore not initialized case
            if(!MetaServices.StoreService.Store.IsInitialised)
            {
                return;
            }
    
            if (_button != null)
            {
                _button.interactable = Product == null || Product.CanBeBought;
            }

            if (purchasedState != null)
            {
                purchasedState.SetActive(Product != null && Product.IsPurchased);
            }

            if (notPurchasedState != null)
            {
                notPurchasedState.SetActive(Product == null || !Product.IsPurchased);
            }
        }

        /// <summary>
        /// Unlike RefreshState this does not wait for store initialisation, so it can run before
        /// the store is ready.
        /// </summary>
        protected override void OnProductChanged()
        {
            if (_button == null)
            {
                return;
            }
            
            _button.interactable = Product == null || Product.CanBeBought;

            if (purchasedState != null)
            {
                purchasedState.SetActive(Product != null && Product.IsPurchased);
            }
            
            if (notPurchasedState != null)
            {
                notPurchasedState.SetActive(Product == null || !Product.IsPurchased);
                
                if (productName != null)
                {
                    productName.SetText(Product?.DisplayName);
                }
                
                if (priceText != null)
                {
                    priceText.SetText(Product?.ProductPriceString);
                }
            }
        }
    }
}
