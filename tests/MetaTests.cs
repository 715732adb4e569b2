// The meta systems (002, 004, 005): store start and restore, purchase buttons, product displays, subscriptions,
// ad buttons and the DummyStore, each through the host's meta scene.
using System;
using System.Collections.Generic;
using AdNetwork;
using Host;
using RenteVio.Internal.MetaSystems;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Exercises the store, product displays, subscriptions and ad buttons through a scene built by
/// MetaScene.Build, which one test hands its own DummyStore. Load resets the host, builds the scene
/// and then runs one frame, so setup done inside the build callback is in place before the services
/// start. Purchase outcomes are steered through the static NornemexInAppStore.Owned and
/// TestPurchaseResult, and store events are recorded as tagged strings so that their order can be
/// compared.
/// </summary>
[Collection("Engine")]
public class MetaTests
{
    static void Load(Action build)
    {
        EngineHost.Reset();
        EngineHost.LoadScene("Meta", build, typeof(MetaServices).Assembly);
        // One frame runs start-up; the first test expects the store to be initialised and a
        // restored subscription applied by the end of it.
        EngineHost.Frame();
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<TMP_Text>().text;

    static List<string> RecordPurchaseEvents(IStoreImplementation store)
    {
        // Each event is stored as its kind plus the product id, in the order the store raises
        // them; events raised before the handlers are attached are not recorded.
        var events = new List<string>();
        store.OnPurchaseInitiatedForProduct += id => events.Add("initiated " + id);
        store.OnPurchaseSuccessForProduct += id => events.Add("success " + id);
        store.OnPurchaseFinishedForProduct += id => events.Add("finished " + id);
        return events;
    }

    [Fact]
    public void StoreStartInitialisesTheStoreAndAppliesARestoredSubscription()
    {
        int applied = 0;
        Load(() =>
        {
            MetaScene.Build();
            // Marking the monthly product owned and subscribing to Purchased inside the build,
            // before the frame, makes the restore at start visible: Purchased fires once and the
            // subscription reports purchased.
            NornemexInAppStore.Owned.Add(MetaScene.MonthlyId);
            MetaServices.StoreService.Subscriptions[0].Purchased += () => applied++;
        });

        Assert.True(MetaServices.StoreService.Store.IsInitialised);
        Assert.True(MetaServices.StoreService.Subscriptions[0].IsInitialized);
        Assert.Equal(1, applied);
        Assert.True(MetaServices.StoreService.Subscriptions[0].IsPurchased);
    }

    [Fact]
    public void PurchaseButtonBuysItsProductAndFollowsTheStore()
    {
        Load(MetaScene.Build);
        var events = RecordPurchaseEvents(MetaServices.StoreService.Store);
        var button = GameObject.Find("BuySmallCoins").GetComponent<UIStorePurchaseButton>();

        // Without a successful purchase result the store raises initiated and finished but not
        // success, and the button's purchased state stays hidden.
        Assert.True(EngineHost.Click("BuySmallCoins"));
        Assert.Equal(new[] { "initiated " + MetaScene.SmallCoinsId, "finished " + MetaScene.SmallCoinsId }, events);
        Assert.False(EngineHost.GetField<GameObject>(button, "purchasedState").activeSelf);

        // With TestPurchaseResult set, success comes between initiated and finished and the button
        // switches to its purchased state.
        NornemexInAppStore.TestPurchaseResult = true;
        events.Clear();
        Assert.True(EngineHost.Click("BuySmallCoins"));
        Assert.Equal(new[] { "initiated " + MetaScene.SmallCoinsId, "success " + MetaScene.SmallCoinsId, "finished " + MetaScene.SmallCoinsId }, events);
        Assert.True(EngineHost.GetField<GameObject>(button, "purchasedState").activeSelf);
        Assert.False(EngineHost.GetField<GameObject>(button, "notPurchasedState").activeSelf);

        // A purchase button left without a product stays pressable and buys nothing.
        events.Clear();
        // A button with no product still takes the click, but the store raises nothing.
        Assert.True(EngineHost.Click("BuyNothing"));
        Assert.Empty(events);
    }

    [Fact]
    public void ProductDisplaysShowNameIconAndStorePrice()
    {
        Load(MetaScene.Build);
        Assert.Equal("Big Coins Pack", Text("BigCoinsName"));
        // Both the display and the purchase button show the store's price string for the product,
        // here $4.99, and the icon shows the coins_big sprite.
        Assert.Equal("$4.99", Text("BigCoinsPrice"));
        Assert.Equal("Big Coins Pack", Text("BuyBigCoinsName"));
        Assert.Equal("$4.99", Text("BuyBigCoinsPrice"));
        Assert.Equal("coins_big", GameObject.Find("BigCoinsIcon").GetComponent<Image>().sprite.name);

        // Listeners told before a change still see the product being replaced.
        var name = GameObject.Find("BigCoinsName").GetComponent<UIProductNameDisplay>();
        var old = name.Product;
        IProduct before = null;
        // onBeforeProductChanged fires before the new product is stored, so reading Product inside
        // it still gives the old one.
        name.onBeforeProductChanged += () => before = name.Product;
        name.Product = MetaServices.StoreService.Products[0];
        Assert.Same(old, before);
    }

    [Fact]
    public void SubscriptionScreenOpensShowsPricesBuysAndCloses()
    {
        Load(MetaScene.Build);
        var subscription = MetaServices.StoreService.Subscriptions[0];
        int purchased = 0;
        subscription.Purchased += () => purchased++;
        Assert.Null(GameObject.Find("SubscriptionScreen"));

        // The screen exists only after the click and one frame; each label pairs a period with its
        // store price.
        Assert.True(EngineHost.Click("OpenSubscriptionScreen"));
        EngineHost.Frame();
        Assert.Equal("Weekly $1.99", Text("WeeklySubscriptionLabel"));
        Assert.Equal("Monthly $5.99", Text("MonthlySubscriptionLabel"));
        Assert.Equal("Annual $39.99", Text("AnnualSubscriptionLabel"));

        // Without a successful result the weekly purchase changes nothing and its button stays
        // usable; once TestPurchaseResult is set, the annual one fires Purchased once.
        Assert.True(EngineHost.Click("WeeklySubscription"));
        Assert.Equal(0, purchased);
        Assert.False(subscription.IsPurchased);
        Assert.True(GameObject.Find("WeeklySubscription").GetComponent<Button>().interactable);

        NornemexInAppStore.TestPurchaseResult = true;
        Assert.True(EngineHost.Click("AnnualSubscription"));
        Assert.Equal(1, purchased);
        Assert.True(subscription.IsPurchased);

        Assert.True(EngineHost.Click("CloseSubscriptionScreen"));
        Assert.Null(GameObject.Find("SubscriptionScreen"));
    }

    [Fact]
    public void AdButtonsShowAnInterstitialAfterItsDelayAndARewardedVideoWhileAvailable()
    {
        Load(MetaScene.Build);
        var ads = (AdNetworkService)MetaServices.RewardVideoService.RewardedVideo;

        // The interstitial has not been shown at 0.5 s but has at 1.1 s, so its delay lies between
        // the two; it is shown with the main_menu placement.
        Assert.True(EngineHost.Click("InterstitialButton"));
        EngineHost.Step(0.5f);
        Assert.Equal(0, ads.InterstitialsShown);
        EngineHost.Step(0.6f);
        Assert.Equal(1, ads.InterstitialsShown);
        Assert.Equal("main_menu", ads.LastInterstitialPlacement);

        // Showing a rewarded video directly leaves the reward text as it was; the button click is
        // what changes it.
        ads.ShowRewardedVideo("main_menu");
        Assert.Equal("No reward yet", Text("RewardText"));
        Assert.True(EngineHost.Click("RewardedVideoButton"));
        Assert.Equal("Reward received", Text("RewardText"));

        // While no rewarded video is available the button does not take the click, and it takes it
        // again once one is.
        ads.IsRewardedVideoAdAvailable = false;
        Assert.False(EngineHost.Click("RewardedVideoButton"));
        ads.IsRewardedVideoAdAvailable = true;
        Assert.True(EngineHost.Click("RewardedVideoButton"));
    }

    [Fact]
    public void DummyStoreListsItsCatalogAndRaisesPurchaseEvents()
    {
        var store = new DummyStore();
        // The catalog is written by reflection before the store is handed to the scene, so the
        // names and price strings shown come from it.
        EngineHost.SetField(store, "productCatalog", new List<DummyStore.ProductEntry>
        {
            new DummyStore.ProductEntry { productId = MetaScene.SmallCoinsId, productName = "Coins", productPriceString = "1.00 EUR" },
        });
        Load(() => MetaScene.Build(store));
        var events = RecordPurchaseEvents(store);

        Assert.Equal("1.00 EUR", Text("SmallCoinsPrice"));
        Assert.Equal("Coins", MetaServices.StoreService.Products[0].ProductName);

        MetaServices.StoreService.Store.PurchaseProduct(MetaScene.SmallCoinsId);
        // A purchase of an id missing from the catalog raises no events; for the listed one,
        // DummyStore raises success after finished.
        MetaServices.StoreService.Store.PurchaseProduct("unknown");
        Assert.Equal(new[] { "initiated " + MetaScene.SmallCoinsId, "finished " + MetaScene.SmallCoinsId, "success " + MetaScene.SmallCoinsId }, events);
    }
}
