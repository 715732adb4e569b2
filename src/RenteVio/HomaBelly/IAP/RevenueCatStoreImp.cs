using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Homa.StoreEngine.RenteVio.Runtime;
using UnityEngine;

namespace RenteVio.HomaBelly.IAP
{
    public class RevenueCatStoreImp : IStore
    {
        /// <summary>
        /// Called when the store has been initialized and we've fetched our products
        /// </summary>
        public event Action OnStoreInitialized;

        /// <summary>
        /// Called when the store failed to initialize
        /// </summary>
        public event Action OnStoreInitializeFailed;

        /// <summary>
        /// Called when a purchase has been made successfully
        /// </summary>
        public event Action<Product> OnStorePurchaseSuccessForProduct;

        /// <summary>
        /// Called when a purchase has failed with an error
        /// </summary>
        public event Action<Error, Product> OnStorePurchaseFailedWithError;

        /// <summary>
        /// Called when our products have been retrieved from the store.
        /// </summary>
        public event Action<Product[]> OnStoreProductsRetrieved;

        /// <summary>
        /// Called when our restore purchases has been called and the result is ok.
        /// </summary>
        public event Action<Product[]> OnStoreRestorePurchasesResult;

        /// <summary>
        /// Called when a purchase update has been done on store with a success.
        /// </summary>
        public event Action<Product> OnStoreSubscriptionUpdateSuccessWithProduct;

        /// <summary>
        /// Called when a purchase update has been failed to done on store.
        /// </summary>
        public event Action<Error, Product> OnStoreSubscriptionUpdateFailedWithError;

        private static string FIRST_TIME_PURCHASES_SYNCHED = "FIRST_TIME_PURCHASES_SYNCHED";

        private string apiKey;
        private Purchases purchases;
        private RevenueCatStoreUpdatedPurchaserInfoListener listener;
        private Purchases.PurchaserInfo latestPurchaserInfoReceived;
        private Dictionary<string, Product> cachedProducts;
        private List<Catalog.Product> products;

        private bool productsFetchedOrBeingFetched;

        public RevenueCatStoreImp(string apiKey)
        {
            this.apiKey = apiKey;
        }

        public void Initialize(List<Catalog.Product> products)
        {
            this.products = products;
            cachedProducts = new Dictionary<string, Product>();

            foreach (var productDefinition in products)
            {
                Purchases.AddProductId(productDefinition.IOSProductID);
            }

            Purchases.Store = Purchases.AmazonOrPlayStore.GooglePlay;
            Purchases.SetListener(listener = new RevenueCatStoreUpdatedPurchaserInfoListener());
            listener.Bind(this);
            Purchases.UserDeletionEnabled = true;
            
            Purchases.SetupPurchases(apiKey, null, true);
            FetchProductsAfterPurchaserInfoReceived();
        }
        
        public void SetDebugEnabled(bool debug)
        {
            if (debug)
            {
                Purchases.LogLevel = Purchases.LogLevels.Debug;
            }
            else
            {
                Purchases.LogLevel = Purchases.LogLevels.Info;
            }
        }
        
        public void PurchaseProduct(Product product)
        {
            if (product == null)
            {
                OnStorePurchaseFailedWithError?.Invoke(Error.ERROR_STORE_PRODUCT_NOT_FOUND, product);
                return;
            }
        
            Purchases.MakePurchaseFunc onFinished = (productIdentifier, purchaserInfo, userCancelled, error) =>
            {
                try
                {
                    if (error != null)
                    {
                        if (userCancelled)
                        {
                            OnStorePurchaseFailedWithError?.Invoke(Error.ERROR_PAYMENT_USER_CANCELED, product);
                        }
                        else
                        {
                            OnStorePurchaseFailedWithError?.Invoke(Error.ERROR_STORE_GENERIC, product);
                        }

                        return;
                    }
                    else if (userCancelled)
                    {
                        OnStorePurchaseFailedWithError?.Invoke(Error.ERROR_PAYMENT_USER_CANCELED, product);
                        return;
                    }

                    // Add the product to cache products
                    AddProductToCache(product);
                    
                    OnStorePurchaseSuccessForProduct?.Invoke(product);
                }
                catch (Exception exception)
                {
                    OnStorePurchaseFailedWithError?.Invoke(Error.ERROR_STORE_GENERIC, product);
                }
            };

            Purchases.PurchaseProduct(product.productId, onFinished);
        }

        public void UpdateSubscription(Product oldProduct, Product newProduct, HomaStore.HomaStoreProrationMode prorationMode = HomaStore.HomaStoreProrationMode.UnknownSubscriptionUpgradeDowngradePolicy)
        {
            if (oldProduct == null)
            {
                OnStoreSubscriptionUpdateFailedWithError?.Invoke(Error.ERROR_STORE_PRODUCT_NOT_FOUND, newProduct);
                return;
            }

            if (newProduct == null)
            {
                OnStoreSubscriptionUpdateFailedWithError?.Invoke(Error.ERROR_STORE_PRODUCT_NOT_FOUND, newProduct);
                return;
            }

            Purchases.MakePurchaseFunc onFinished = (productIdentifier, purchaserInfo, userCancelled, error) =>
            {
                try
                {
                    if (error != null)
                    {
                        if (userCancelled)
                        {
                            OnStoreSubscriptionUpdateFailedWithError?.Invoke(Error.ERROR_PAYMENT_USER_CANCELED, newProduct);
                        }
                        else
                        {
                            OnStoreSubscriptionUpdateFailedWithError?.Invoke(Error.ERROR_STORE_GENERIC, newProduct);
                        }

                        return;
                    }
                    else if (userCancelled)
                    {
                        OnStoreSubscriptionUpdateFailedWithError?.Invoke(Error.ERROR_PAYMENT_USER_CANCELED, newProduct);
                        return;
                    }

                    // Add the new product to cache products
                    AddProductToCache(newProduct);
                    
                    OnStoreSubscriptionUpdateSuccessWithProduct?.Invoke(newProduct);
                }
                catch (Exception exception)
                {
                    OnStoreSubscriptionUpdateFailedWithError?.Invoke(Error.ERROR_STORE_GENERIC, newProduct);
                }
            };

            Purchases.PurchaseProductOnUpdate(newProduct.productId, oldProduct.productId, false, (Purchases.GoogleProrationMode) prorationMode, onFinished);
        }

        public void RestorePurchases()
        {
            Purchases.GetSharedInstance().RestoreTransactions((info, error) =>
            {
                // Get all unexpired (active) entitlements.
                List<string> unexpiredEntitlements = new List<string>();
                foreach (KeyValuePair<string, Purchases.EntitlementInfo> keyValuePair in info.Entitlements.All)
                {
                    // Create a list with all the unexpired entitlements
                    if (keyValuePair.Value.IsActive)
                    {
                        unexpiredEntitlements.Add(keyValuePair.Value.ProductIdentifier);
                    }
                }

                // Syncronize with the app store to check for a valid receipt
                Purchases.GetSharedInstance().SyncPurchases(async (syncPurchasesInfo, syncPurchasesError) =>
                {
                    if (syncPurchasesError != null)
                    {
                        OnStoreRestorePurchasesResult?.Invoke(new Product[0]);
                    }
                    else
                    {
                        // Only fetch one time products
                        await GetManagedProductsOfType(unexpiredEntitlements.ToArray(), ProductType.Consumable);

                        // Parse restored purchases
                        List<Product> restoredPurchases = new List<Product>();
                        foreach (Catalog.Product e in products.FindAll((Catalog.Product e) => unexpiredEntitlements.Contains(e.IOSProductID) || syncPurchasesInfo.AllPurchasedProductIdentifiers.Contains(e.IOSProductID)))
                        {
                            // Create product object based on (unexpired) product id
                            Product product = new Product(e);

                            restoredPurchases.Add(product);
                        }

                        // Refresh the cache
                        UpdateCachedProducts();

                        // Finally, notify restore purchases is done
                        OnStoreRestorePurchasesResult?.Invoke(restoredPurchases.ToArray());
                    }
                });
            });
        }
        
        public Dictionary<string, Product> GetProducts()
        {
            return this.cachedProducts;
        }

        public Product GetProduct(string productId)
        {
            if (this.cachedProducts.ContainsKey(productId))
            {
                return this.cachedProducts[productId];
            }

            return null;
        }
        
        public async void AddDynamicProductsToCatalog(ProductSimpleDefinition[] products)
        {
            await FetchProducts(products);
            Debug.Log("Products fetched after adding dynamic product");
        }

        private async void FetchProductsAfterPurchaserInfoReceived()
        {
            try
            {
                Debug.Log("FetchProductsAfterPurchaserInfoReceived waits");

                while (latestPurchaserInfoReceived == null)
                {
                    await Task.Delay(1);
                }

                Debug.Log("FetchProductsAfterPurchaserInfoReceived continues");

                // Make sure that we're only fetching the products once
                if (productsFetchedOrBeingFetched)
                {
                    return;
                }
                else
                {
                    productsFetchedOrBeingFetched = true;
                }

                // Get purchased products
                await FetchProducts(CollectProductsToBeFetched());

                // Mark as fetched
                HomaBellyInternal.Storage.SetBool(FIRST_TIME_PURCHASES_SYNCHED, true);
                OnStoreInitialized?.Invoke();

            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat("RevenueCatStoreImp: FetchProductsAfterPurchaserInfoReceived failed: {0}", exception.Message);
                OnStoreInitializeFailed?.Invoke();
            }
        }

        private async Task FetchProducts(ProductSimpleDefinition[] products)
        {
            // Initialize managed memory
            Dictionary<ProductType, List<string>> allProducts = new Dictionary<ProductType, List<string>>()
            {
                { ProductType.Consumable, new List<string>()},
                { ProductType.NonConsumable, new List<string>()},
                { ProductType.Subscription, new List<string>()}
            };

            // Assign all products to each category
            for (int i = 0; i < products.Length; i++)
            {
                allProducts[products[i].type].Add(products[i].id);
            }
               
            // Fetch all products from all categories
            foreach (var productTypeProducts in allProducts)
            {
                // If there are consumable or inconsumable products to fetch this type, then
                if (productTypeProducts.Value != null && productTypeProducts.Value.Count > 0)
                {
                    if (productTypeProducts.Key == ProductType.Subscription)
                    {
                        await GetSubscriptionProducts(productTypeProducts.Value.ToArray());
                    }
                    else
                    {
                        await GetManagedProductsOfType(productTypeProducts.Value.ToArray(), productTypeProducts.Key);
                    }
                }
            }

            OnStoreProductsRetrieved?.Invoke(new List<Product>(cachedProducts.Values).ToArray());
        }

        private ProductSimpleDefinition[] CollectProductsToBeFetched()
        {
            List<ProductSimpleDefinition> productsToBeFetched = new List<ProductSimpleDefinition>();
            
            try
            {
            // Install all non time limited non consumable INAPP
                for (int i = 0; i < products.Count; i++)
                {
                    // IMPORTANT! This checkup has to be the first checkup for get subscription products to work
                    if (products[i].Type == Catalog.Product.ProductType.Subscription)
                    {
                        productsToBeFetched.Add(new ProductSimpleDefinition()
                        {
                            type = ProductType.Subscription,
                            id = products[i].GooglePlayProductID
                        });
                    }
                    // Consumable products
                    else if ((products[i].Type == Catalog.Product.ProductType.NonConsumable && products[i].Metadata.NonEarnableProduct) || products[i].Type == Catalog.Product.ProductType.Consumable)
                    {
                        productsToBeFetched.Add(new ProductSimpleDefinition()
                        {
                            type = ProductType.Consumable,
                            id = products[i].GooglePlayProductID
                        });
                    }
                    // Non Consumable products
                    else if (products[i].Type == Catalog.Product.ProductType.NonConsumable && !products[i].Metadata.NonEarnableProduct)
                    {
                        // Dont include time limited products
                        if (!products[i].Metadata.TimeLimitedDays.isActive)
                        {
                            productsToBeFetched.Add(new ProductSimpleDefinition()
                            {
                                type = ProductType.NonConsumable,
                                id = products[i].GooglePlayProductID
                            });
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat("RevenueCatStoreImp: Error collecting products from catalog {0} ", exception.Message);
            }

            return productsToBeFetched.ToArray();
        }

        private void AddProductToCache(Product product)
        {
            if (!cachedProducts.ContainsKey(product.productId))
            {
                cachedProducts.Add(product.productId, product);
            }
            else
            {
                cachedProducts[product.productId] = product;
            }
        }
        
        public async Task GetManagedProductsOfType(string[] productIds, ProductType productType)
        {
            bool finished = false;
            Purchases.GetSharedInstance().GetProducts(new List<string>(productIds), (products, error) =>
            {
                try
                {
                    if (error == null)
                    {
                        // Update cache with new Managed products
                        UpdateCachedProducts();
                    }
                    
                    finished = true;
                }
                catch (Exception exception)
                {
                }
            });
            
            while (!finished)
            {
                await Task.Delay(1);
            }
        }
        
        public async Task GetSubscriptionProducts(string[] productIds)
        {
            bool finished = false;
            Purchases.GetSharedInstance().GetProducts(new List<string>(productIds), (products, error) =>
            {
                try
                {
                    if (error == null)
                    {
                        // Update cache with new Subscriptions
                        UpdateCachedProducts();
                    }
                    
                    finished = true;
                }
                catch (Exception exception)
                {
                }
            });
            
            while (!finished)
            {
                await Task.Delay(1);
            }
        }
        
        private void UpdateCachedProducts()
        {
            // Get cached managed products
            Dictionary<string, Product> newCachedProducts = this.GetProducts();

            // Update cached unexpired managed products
            for (int i = 0; i < products.Count; ++i)
            {
                Product product = newCachedProducts.ContainsKey(products[i].GooglePlayProductID) ? newCachedProducts[products[i].GooglePlayProductID] : new Product(products[i]);
                newCachedProducts[products[i].GooglePlayProductID] = product;
            }

            // Store new cached products
            this.cachedProducts = newCachedProducts;
        }

        /// <summary>
        /// Fetches the given products from the store and refreshes the cached products
        /// </summary>
        private async Task FetchProductsOfType(string[] productIds, ProductType productType)
        {
            var task = new TaskCompletionSource<bool>();
            
            Purchases.GetSharedInstance().GetProducts(new List<string>(productIds), (products, error) =>
            {
                try
                {
                    if (error != null)
                    {
                        task.SetResult(false);
                        return;
                    }

                    UpdateCachedProducts();
                    task.SetResult(true);
                }
                catch (Exception exception)
                {
                    task.SetResult(false);
                }
            });

            await task.Task;
        }
        
        private SubscriptionInfo BuildSubscriptionInfo(string productId)
        {
            string storeID = "fake_store_id-" + productId;
            string transactionID = "fake-transactionId-" + productId;
            long purchaseDate = DateTime.UtcNow.Ticks;
#if UNITY_ANDROID || UNITY_IOS
            int now = (int) DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            purchaseDate = DateTimeOffset.FromUnixTimeSeconds(now).DateTime.Ticks;
#endif

            Dictionary<string, string> fakeSubscriptionValues = new Dictionary<string, string>()
            {
                { "productId", productId },
                { "type", "subs" },
                { "price", "usd" },
                { "price_amount_micros", $"{(int) (UnityEngine.Random.value * 10)}000000" },
                { "title", "fake" },
                { "description", "fake" },
                { "introductory_price", "fake" },
                { "introductory_price_cycles", "fake" },
                { "introductory_price_period", "fake" },
                { "icon_url", "fake" },
                { "original_price", "fake" },
                { "original_price_amount_micros", "fake" },
                { "subscriptionPeriod", "9223372" },
                { "original_json", "fake" },
                { "transactionId", transactionID },
                { "autoRenewing", true.ToString() },
                { "isSubscribed", true.ToString() },
                { "purchaseDate", purchaseDate.ToString() },
                { "isExpired", false.ToString() },
                { "isCancelled", false.ToString() },
                { "isFreeTrial", false.ToString() }
            };

            var subscriptionManager = new SubscriptionManager(new StompyRobot.SRIAP.Store.GooglePlay.Product(storeID, fakeSubscriptionValues, null), null);
            
            return subscriptionManager.getSubscriptionInfo();
        }
        
        private bool NonSubscriptionProductPurchaseActive(string productId)
        {
            return false;
        }

        public class RevenueCatStoreUpdatedPurchaserInfoListener : Purchases.UpdatedPurchaserInfoListener
        {
            private WeakReference<RevenueCatStoreImp> _storeImp;

            public void Bind(RevenueCatStoreImp storeImp)
            {
                _storeImp = new WeakReference<RevenueCatStoreImp>(storeImp);
            }

            public override void PurchaserInfoReceived(Purchases.PurchaserInfo purchaserInfo)
            {
                if (_storeImp != null && _storeImp.TryGetTarget(out RevenueCatStoreImp storeImp))
                {
                    storeImp.latestPurchaserInfoReceived = purchaserInfo;
                }
            }
        }
    }
}
