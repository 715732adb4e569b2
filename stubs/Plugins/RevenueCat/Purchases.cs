// Stand-in for RevenueCat's Purchases (billing): answers unpaid. A purchase is refused as cancelled and nothing is
// owned, unless a test sets the static PaymentsApproved hook; then a purchase succeeds and the product is owned.
// Callbacks and the purchaser-info listener are called at once.
using System.Collections.Generic;
using UnityEngine;

public class Purchases
{
    public enum AmazonOrPlayStore
    {
        GooglePlay,
    }

    public enum LogLevels
    {
        Debug,
        Info,
    }

    /// <summary>Numbered as Google Play's proration modes.</summary>
    public enum GoogleProrationMode
    {
        UnknownSubscriptionUpgradeDowngradePolicy = 0,
    }

    public delegate void MakePurchaseFunc(string productIdentifier, PurchaserInfo purchaserInfo, bool userCancelled, Error error);

    public delegate void GetPurchaserInfoFunc(PurchaserInfo purchaserInfo, Error error);

    public delegate void GetProductsFunc(List<StoreProduct> products, Error error);

    public class Error
    {
        public Error(string message)
        {
            this.message = message;
        }

        public readonly string message;
    }

    public class StoreProduct
    {
        public StoreProduct(string identifier)
        {
            this.identifier = identifier;
        }

        public readonly string identifier;
    }

    public class EntitlementInfo
    {
        public bool IsActive;
        public string ProductIdentifier;
    }

    public class EntitlementInfos
    {
        public Dictionary<string, EntitlementInfo> All = new Dictionary<string, EntitlementInfo>();
    }

    public class PurchaserInfo
    {
        public EntitlementInfos Entitlements = new EntitlementInfos();
        public List<string> AllPurchasedProductIdentifiers = new List<string>();
    }

    public abstract class UpdatedPurchaserInfoListener
    {
        public abstract void PurchaserInfoReceived(PurchaserInfo purchaserInfo);
    }

    /// <summary>Test hook: true lets purchases succeed (paid); false, the default, refuses them unpaid.</summary>
    public static bool PaymentsApproved { get; set; }

    public static AmazonOrPlayStore Store { get; set; }
    public static LogLevels LogLevel { get; set; } = LogLevels.Info;
    public static bool UserDeletionEnabled { get; set; }

    private static readonly List<string> productIds = new List<string>();
    private static readonly List<string> ownedProductIds = new List<string>();
    private static UpdatedPurchaserInfoListener listener;
    private static Purchases sharedInstance;

    public static Purchases GetSharedInstance()
    {
        return sharedInstance ??= new Purchases();
    }

    public static void AddProductId(string productId)
    {
        if (!productIds.Contains(productId))
        {
            productIds.Add(productId);
        }
    }

    public static void SetListener(UpdatedPurchaserInfoListener purchaserInfoListener)
    {
        listener = purchaserInfoListener;
    }

    /// <summary>Configures the SDK; the listener then receives the customer's purchases, as after each purchase.</summary>
    public static void SetupPurchases(string apiKey, string appUserId, bool observerMode)
    {
        Debug.Log("Purchases: set up for " + Store);
        listener?.PurchaserInfoReceived(CurrentPurchaserInfo());
    }

    public static void PurchaseProduct(string productIdentifier, MakePurchaseFunc callback)
    {
        Purchase(productIdentifier, callback);
    }

    /// <summary>
    /// prorationMode and googleIsPersonalizedPrice are ignored here; RevenueCat hands them to
    /// Google Play for the subscription change.
    /// </summary>
    public static void PurchaseProductOnUpdate(string productIdentifier, string oldProductIdentifier, bool googleIsPersonalizedPrice,
        GoogleProrationMode prorationMode, MakePurchaseFunc callback)
    {
        if (PaymentsApproved)
        {
            ownedProductIds.Remove(oldProductIdentifier);
        }
        Purchase(productIdentifier, callback);
    }

    /// <summary>
    /// The callback always gets a null error here, unlike RevenueCat, where a restore can fail.
    /// </summary>
    public void RestoreTransactions(GetPurchaserInfoFunc callback)
    {
        callback(CurrentPurchaserInfo(), null);
    }

    /// <summary>
    /// Never fails here either; the error passed is always null.
    /// </summary>
    public void SyncPurchases(GetPurchaserInfoFunc callback)
    {
        callback(CurrentPurchaserInfo(), null);
    }

    /// <summary>Answers the asked products that the store knows (those added with AddProductId).</summary>
    public void GetProducts(List<string> productIdentifiers, GetProductsFunc callback)
    {
        var products = new List<StoreProduct>();
        foreach (var id in productIdentifiers)
        {
            if (productIds.Contains(id))
            {
                products.Add(new StoreProduct(id));
            }
        }
        callback(products, null);
    }

    private static void Purchase(string productIdentifier, MakePurchaseFunc callback)
    {
        if (!PaymentsApproved)
        {
            Debug.Log("Purchases: purchase of " + productIdentifier + " not paid");
            callback(productIdentifier, CurrentPurchaserInfo(), true, new Error("The purchase was not paid."));
            return;
        }

        if (!ownedProductIds.Contains(productIdentifier))
        {
            ownedProductIds.Add(productIdentifier);
        }
        Debug.Log("Purchases: " + productIdentifier + " purchased");
        var info = CurrentPurchaserInfo();
        callback(productIdentifier, info, false, null);
        listener?.PurchaserInfoReceived(info);
    }

    /// <summary>What the customer owns: one active entitlement per purchased product.</summary>
    private static PurchaserInfo CurrentPurchaserInfo()
    {
        var info = new PurchaserInfo();
        foreach (var id in ownedProductIds)
        {
            info.AllPurchasedProductIdentifiers.Add(id);
            info.Entitlements.All[id] = new EntitlementInfo { IsActive = true, ProductIdentifier = id };
        }
        return info;
    }
}
