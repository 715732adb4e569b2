// The host's meta part (002, 004, 005): the MetaServices asset of the Resources folder, the billing SDK's product
// settings, and the store, subscription and ad objects of the scene, wired as a scene file would wire them; and the
// store engine's part, the RevenueCat adapter over the store's products.
using System.Collections.Generic;
using AdNetwork;
using NornemexBelly.IAP;
using RenteVio.HomaBelly.IAP;
using RenteVio.Internal.MelvoVan;
using RenteVio.Internal.MetaSystems;
using RenteVio.Internal.MetaSystems.IAPExample;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Catalog = Homa.StoreEngine.RenteVio.Runtime.Catalog;

namespace Host
{
    /// <summary>
    /// Builds the meta part of the scene in code. One Build call fills the billing SDK's item list,
    /// creates the product and subscription assets, wires them into a MetaStoreService, and
    /// registers a MetaServices asset under the Resources name "MetaServices". It then builds the
    /// canvas objects for the store, RevenueCat, subscription and ad UI.
    /// </summary>
    public static class MetaScene
    {
        /// <summary>
        /// Each id string links a billing SDK item to the product or subscription asset with the
        /// same id, and to the RevenueCatStoreImp lookup by SmallCoinsId, so changing an id here
        /// changes it everywhere at once.
        /// </summary>
        public const string SmallCoinsId = "com.rentevio.coins.small";
        public const string BigCoinsId = "com.rentevio.coins.big";
        public const string WeeklyId = "com.rentevio.vip.weekly";
        public const string MonthlyId = "com.rentevio.vip.monthly";
        public const string AnnualId = "com.rentevio.vip.annual";
        public const string StarterPackId = "com.rentevio.starterpack";

        /// <summary>The store's subscription and the game's starter pack, for the game's popups.</summary>
        public static SubscriptionData Subscription { get; private set; }
        /// <summary>
        /// Both properties stay null until Build runs; each Build call creates new assets and
        /// replaces the previous ones.
        /// </summary>
        public static StarterPackProduct StarterPack { get; private set; }

        /// <summary>The scene with the game's store, NornemexStoreImplementation.</summary>
        public static void Build()
        {
            // Fills MetaServices with a NornemexStoreImplementation; tests can call the other
            // overload to pass a different IStoreImplementation.
            Build(new NornemexStoreImplementation());
        }

        /// <summary>The scene with the given store in the MetaServices asset.</summary>
        public static void Build(IStoreImplementation store)
        {
            // The billing SDK's settings: the products the game sells, with their store titles and prices.
            InAppShopManager.Items.AddRange(new[]
            {
                new ShopItem { ProductId = SmallCoinsId, Type = ProductType.Consumable, Title = "Small Coins", Price = "$0.99" },
                new ShopItem { ProductId = BigCoinsId, Type = ProductType.Consumable, Title = "Big Coins", Price = "$4.99" },
                new ShopItem { ProductId = WeeklyId, Type = ProductType.Subscription, Title = "VIP Weekly", Price = "$1.99", Tags = { "vip" } },
                new ShopItem { ProductId = MonthlyId, Type = ProductType.Subscription, Title = "VIP Monthly", Price = "$5.99", Tags = { "vip" } },
                new ShopItem { ProductId = AnnualId, Type = ProductType.Subscription, Title = "VIP Annual", Price = "$39.99", Tags = { "vip" } },
                new ShopItem { ProductId = StarterPackId, Type = ProductType.Consumable, Title = "Starter Pack", Price = "$2.99" },
            });

            var smallCoins = Product("Small Coins Pack", SmallCoinsId, "coins_small");
            var bigCoins = Product("Big Coins Pack", BigCoinsId, "coins_big");
            // The chained assignment makes the local and the static StarterPack property refer to
            // the same asset, so the popups see exactly the instance that sits in the store's
            // product list.
            var starterPack = StarterPack = EngineHost.Asset<StarterPackProduct>("Starter Pack Product", p =>
            {
                EngineHost.SetField(p, "displayName", "Starter Pack");
                EngineHost.SetField(p, "productId", StarterPackId);
            });
            // AnnualId goes into the field named yearlySubscriptionId; the three subscription ids
            // live only in this asset, not in the products list.
            var subscription = Subscription = EngineHost.Asset<SubscriptionData>("VIP Subscription", s =>
            {
                EngineHost.SetField(s, "weeklySubscriptionId", WeeklyId);
                EngineHost.SetField(s, "monthlySubscriptionId", MonthlyId);
                EngineHost.SetField(s, "yearlySubscriptionId", AnnualId);
            });

            // This single AdNetworkService instance is handed to the reward video service, the
            // interstitial button and the rewarded button, so the HOST_NO_ADS flags below switch
            // off ads for all three.
            var ads = new AdNetworkService();
            // The ad network may have no ad to show (HOST_NO_ADS=1): the ad buttons then show nothing.
            if (System.Environment.GetEnvironmentVariable("HOST_NO_ADS") == "1")
            {
                ads.IsRewardedVideoAdAvailable = false;
                ads.IsInterstitialAvailable = false;
            }
            // The same list object goes to the store service and to the RevenueCat catalog at the
            // conversion below, so both see the small coins, big coins and starter pack products
            // in that order.
            var products = new List<StoreProductData> { smallCoins, bigCoins, starterPack };
            var storeService = new MetaStoreService();
            // Fields are set by their private names, as a scene file would set them; a renamed
            // field in MetaStoreService must be renamed here too.
            EngineHost.SetField(storeService, "_storeImplementation", store);
            EngineHost.SetField(storeService, "products", products);
            EngineHost.SetField(storeService, "subscriptions", new List<SubscriptionData> { subscription });
            EngineHost.SetField(storeService, "initializeStoreWithServices", true);
            var rewardVideoService = new MetaRewardVideoService();
            EngineHost.SetField(rewardVideoService, "_rewardedVideoService", ads);
            // Game code that loads "MetaServices" from Resources gets this asset, which holds the
            // store service and the reward video service built above.
            EngineHost.RegisterResource("MetaServices", EngineHost.Asset<MetaServices>("MetaServices", m =>
            {
                EngineHost.SetField(m, "storeService", storeService);
                EngineHost.SetField(m, "rewardVideoService", rewardVideoService);
            }));

            // The canvas has no parent; every later UI object hangs below it or below one of its
            // children.
            var canvas = new GameObject("MetaCanvas").transform;

            // Store: a card per product, and a purchase button left without a product.
            var storePanel = Child("StorePanel", canvas).transform;
            ProductCard("SmallCoins", smallCoins, storePanel);
            ProductCard("BigCoins", bigCoins, storePanel);
            // No product is set on this button, so it shows how a purchase button behaves without
            // one.
            var buyNothing = Child("BuyNothing", storePanel).AddComponent<UIStorePurchaseButton>();
            Text("BuyNothingLabel", buyNothing.transform, "Buy");

            // The store engine's part: RevenueCatStoreImp over the meta store's products, and a button that buys one
            // through it; a failure comes back through the adapter's event.
            var revenueCat = new RevenueCatStoreImp("host_api_key");
            // The handler reads product.productId, so it needs the product the adapter passes with
            // the error.
            revenueCat.OnStorePurchaseFailedWithError += (error, product) => Debug.Log("RevenueCatStoreImp: purchase of " + product.productId + " failed: " + error);
            // Each store product becomes one catalog entry that uses the same id for iOS and
            // Google Play, so three products give three entries.
            revenueCat.Initialize(products.ConvertAll(p => new Catalog.Product { IOSProductID = p.ProductId, GooglePlayProductID = p.ProductId }));
            // The product is looked up by SmallCoinsId at click time, not when the scene is built.
            Child("RevenueCatBuySmallCoins", storePanel).AddComponent<Button>().onClick.AddListener(() => revenueCat.PurchaseProduct(revenueCat.GetProduct(SmallCoinsId)));

            // Subscriptions: a screen that closes itself on Awake, opened by a button.
            var screenObject = Child("SubscriptionScreen", canvas);
            var screen = screenObject.AddComponent<SubscriptionScreen>();
            Child("OpenSubscriptionScreen", canvas).AddComponent<Button>().onClick.AddListener(screen.Open);
            Child("CloseSubscriptionScreen", screenObject.transform).AddComponent<Button>().onClick.AddListener(screen.Close);
            Child("PrivacyPolicy", screenObject.transform).AddComponent<Button>().onClick.AddListener(screen.OpenPrivacyPolicy);
            Child("TermsAndConditions", screenObject.transform).AddComponent<Button>().onClick.AddListener(screen.OpenTermsAndConditions);
            EngineHost.SetField(screen, "closeOnAwake", true);
            EngineHost.SetField(screen, "subscriptionData", subscription);
            EngineHost.SetField(screen, "privacyPolicyUrl", "https://rentevio.example/privacy");
            EngineHost.SetField(screen, "termsAndConditionsUrl", "https://rentevio.example/terms");
            // Each label is a format string with one {0} slot; the array order weekly, monthly,
            // annual is the order the screen receives the buttons.
            EngineHost.SetField(screen, "buttons", new[]
            {
                SubscriptionButton("WeeklySubscription", "Weekly {0}", screenObject.transform),
                SubscriptionButton("MonthlySubscription", "Monthly {0}", screenObject.transform),
                SubscriptionButton("AnnualSubscription", "Annual {0}", screenObject.transform),
            });

            // Ads: an interstitial after a delay, and a rewarded video whose reward shows in a text.
            var placements = EngineHost.Asset<AdPlacementList>("AdPlacements", l => l.list = new List<string> { "main_menu", "shop" });
            // Placement index 0 picks "main_menu" from the list; the rewarded button's index 1
            // picks "shop".
            var interstitial = Child("InterstitialButton", canvas).AddComponent<InterstitialButton>();
            interstitial.InterstitialService = ads;
            interstitial.placementName = new AdPlacement { placementList = placements, placementIndex = 0 };
            interstitial.delay = 1f;

            var rewardText = Text("RewardText", canvas, "No reward yet");
            var rewarded = Child("RewardedVideoButton", canvas).AddComponent<RewardedVideoButton>();
            rewarded.placement = new AdPlacement { placementList = placements, placementIndex = 1 };
            // The click listener is added by hand here, just as a scene file's persistent listener
            // would add it.
            rewarded.onClick.AddListener(rewarded.OnButtonClicked);
            EngineHost.SetField(rewarded, "RewardedVideoService", ads);
            var onRewarded = new UnityEvent();
            onRewarded.AddListener(() => rewardText.text = "Reward received");
            // When the rewarded callback fires, the reward text changes from "No reward yet" to
            // "Reward received".
            EngineHost.SetField(rewarded, "OnRewardedVideoAdRewardedCallback", onRewarded);
        }

        /// <summary>
        /// displayName serves as both the asset name and the product's displayName field; the icon
        /// is a Sprite that carries only a name.
        /// </summary>
        static IAPExampleProduct Product(string displayName, string productId, string icon)
        {
            return EngineHost.Asset<IAPExampleProduct>(displayName, p =>
            {
                EngineHost.SetField(p, "displayName", displayName);
                EngineHost.SetField(p, "productId", productId);
                EngineHost.SetField(p, "icon", new Sprite { name = icon });
            });
        }

        /// <summary>Icon, name, price and a purchase button, each given its product by the card.</summary>
        static void ProductCard(string name, IAPExampleProduct product, Transform parent)
        {
            var card = Child(name + "Card", parent);
            // The card gets two UIProductBase components, one for StoreProductData and one for
            // ProductBase, and both hold the same product asset.
            EngineHost.SetField(card.AddComponent<UIProductBase<StoreProductData>>(), "productData", product);
            EngineHost.SetField(card.AddComponent<UIProductBase<ProductBase>>(), "productData", product);

            var icon = Child(name + "Icon", card.transform).AddComponent<UIProductIconDisplay>();
            // The Image is added to the same object as the icon display that draws into it.
            EngineHost.SetField(icon, "image", icon.gameObject.AddComponent<Image>());
            EngineHost.SetField(icon, "product", product);
            // The name and price texts start empty; only the components attached to them are given
            // the text object.
            var display = Text(name + "Name", card.transform, "");
            var nameDisplay = display.gameObject.AddComponent<UIProductNameDisplay>();
            EngineHost.SetField(nameDisplay, "text", display);
            EngineHost.SetField(nameDisplay, "product", product);
            var price = Text(name + "Price", card.transform, "");
            EngineHost.SetField(price.gameObject.AddComponent<UIStoreProductPriceDisplay>(), "text", price);

            // The purchased and not-purchased states are children of the button, and the button's
            // name and price texts sit under the not-purchased state, so they are shown or hidden
            // with that state.
            var buy = Child("Buy" + name, card.transform).AddComponent<UIStorePurchaseButton>();
            var purchased = Child(name + "Purchased", buy.transform);
            Text(name + "PurchasedLabel", purchased.transform, "Purchased");
            var notPurchased = Child(name + "NotPurchased", buy.transform);
            EngineHost.SetField(buy, "purchasedState", purchased);
            EngineHost.SetField(buy, "notPurchasedState", notPurchased);
            EngineHost.SetField(buy, "productName", Text("Buy" + name + "Name", notPurchased.transform, ""));
            EngineHost.SetField(buy, "priceText", Text("Buy" + name + "Price", notPurchased.transform, ""));
        }

        /// <summary>
        /// The Button and the label's parent are the component's own object, so the screen reaches
        /// them through the SubscriptionButton it receives.
        /// </summary>
        static SubscriptionButton SubscriptionButton(string name, string label, Transform parent)
        {
            var go = Child(name, parent);
            var button = go.AddComponent<SubscriptionButton>();
            EngineHost.SetField(button, "button", go.AddComponent<Button>());
            EngineHost.SetField(button, "text", Text(name + "Label", go.transform, label));
            return button;
        }

        static GameObject Child(string name, Transform parent)
        {
            var go = new GameObject(name);
            // Passing false keeps the new object's local position, rotation and scale unchanged
            // instead of adjusting them to keep its world pose under the parent.
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// Adds a child object with a TextMeshProUGUI set to the given text and returns the
        /// component, so callers can store it in fields or change it later.
        /// </summary>
        static TextMeshProUGUI Text(string name, Transform parent, string text)
        {
            var label = Child(name, parent).AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }
    }
}
