// Stand-in for the Nornemex Belly in-app purchase SDK: InAppShopManager, the shop (its product settings, purchases,
// restores). It answers unpaid: a purchase ends without success and nothing is owned, unless a test sets
// NornemexInAppStore.TestPurchaseResult or adds to NornemexInAppStore.Owned.
using System;
using System.Collections.Generic;
using System.Linq;
using NornemexBelly.IAP;
using UnityEngine;

public static class InAppShopManager
{
    /// <summary>The shop's settings: the products the game sells (the host fills it, as the SDK's settings asset).</summary>
    public static readonly List<ShopItem> Items = new List<ShopItem>();

    public static event Action<Product[]> PurchasesRestored;
    public static event Action<Product> PurchaseInitiatedForProduct;
    public static event Action<Product> PurchaseSuccessForProduct;
    public static event Action<Product> PurchaseFinishedForProduct;

    public static List<ShopItem> Subscriptions => Items.Where(x => x.Type == ProductType.Subscription).ToList();

    public static ShopItem GetConsumableProduct(string productId) =>
        Items.FirstOrDefault(x => x.ProductId == productId && x.Type == ProductType.Consumable);

    public static ShopItem GetSubscription(string productId) =>
        Items.FirstOrDefault(x => x.ProductId == productId && x.Type == ProductType.Subscription);

    /// <summary>The store's data for a product; null until the store is initialised or for an unknown id.</summary>
    public static Product GetProductData(string productId)
    {
        var item = Items.FirstOrDefault(x => x.ProductId == productId);
        if (item == null || !NornemexInAppStore.IsInitialised)
        {
            return null;
        }
        return new Product { productId = item.ProductId, displayName = item.Title, price = item.Price };
    }

    public static bool IsPurchased(string productId) => productId != null && NornemexInAppStore.Owned.Contains(productId);

    /// <summary>Initiated, then success only when the store is initialised, knows the id and answers paid, then finished.</summary>
    public static void BuyProduct(string productId)
    {
        var product = GetProductData(productId) ?? new Product { productId = productId };
        PurchaseInitiatedForProduct?.Invoke(product);

        bool paid = NornemexInAppStore.IsInitialised && Items.Any(x => x.ProductId == productId)
                    && NornemexInAppStore.TestPurchaseResult;
        Debug.Log("InAppShopManager: purchase of " + productId + (paid ? " paid" : " not paid"));
        if (paid)
        {
            NornemexInAppStore.Owned.Add(productId);
            PurchaseSuccessForProduct?.Invoke(product);
        }

        PurchaseFinishedForProduct?.Invoke(product);
    }

    /// <summary>Answers with the owned products of the shop.</summary>
    public static void RestorePurchases()
    {
        var owned = Items.Where(x => NornemexInAppStore.Owned.Contains(x.ProductId))
            .Select(x => GetProductData(x.ProductId) ?? new Product { productId = x.ProductId }).ToArray();
        Debug.Log("InAppShopManager: " + owned.Length + " purchase(s) restored");
        PurchasesRestored?.Invoke(owned);
    }

    /// <summary>Static state starts afresh on each play, as a domain reload leaves it.</summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
    static void ResetState()
    {
        Items.Clear();
        PurchasesRestored = null;
        PurchaseInitiatedForProduct = null;
        PurchaseSuccessForProduct = null;
        PurchaseFinishedForProduct = null;
    }
}
