// In-game purchases and ads (003): AdsManager's interstitials and rewarded videos on the ad stand-in, the
// subscription popup and the starter pack popup buying through the store (refused unpaid; paid only where a test
// says so), IAPManager's answers from the meta store, and RevenueCatStoreImp on the RevenueCat stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using Homa.StoreEngine.RenteVio.Runtime;
using Host;
using RenteVio.HomaBelly;
using RenteVio.HomaBelly.IAP;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Being in the Engine collection makes xUnit run these tests one after another with the other
/// Engine tests. This matters because they change static state: HomaBellyEvents handlers,
/// Time.timeScale and the store test switches.
/// </summary>
[Collection("Engine")]
public class AdsAndPurchasesTests : GameTest
{
    /// <summary>
    /// Each interstitial or rewarded video end reported through HomaBellyEvents is added as
    /// "interstitial &lt;tag&gt;" or "rewarded &lt;tag&gt;", in order, so the asserts can compare
    /// whole sequences.
    /// </summary>
    readonly List<string> ads = new List<string>();

    /// <summary>
    /// xUnit builds a new instance for each test, so these handlers are added per test and removed
    /// again in Dispose.
    /// </summary>
    public AdsAndPurchasesTests()
    {
        HomaBellyEvents.OnInterstitialEnd += CountInterstitial;
        HomaBellyEvents.OnRewardedVideoEnd += CountRewarded;
    }

    /// <summary>
    /// The tests below set TestPurchaseResult and PaymentsApproved to true. Turning both off here
    /// keeps a paid purchase in one test from turning the next test's purchases into paid ones.
    /// base.Dispose runs last.
    /// </summary>
    public override void Dispose()
    {
        HomaBellyEvents.OnInterstitialEnd -= CountInterstitial;
        HomaBellyEvents.OnRewardedVideoEnd -= CountRewarded;
        NornemexInAppStore.TestPurchaseResult = false;
        Purchases.PaymentsApproved = false;
        base.Dispose();
    }

    void CountInterstitial(AdInfo adInfo) => ads.Add("interstitial " + adInfo.Tag);

    void CountRewarded(VideoAdReward reward, AdInfo adInfo) => ads.Add("rewarded " + adInfo.Tag);

    static bool Shown(string name) => GameObject.Find(name) != null;

    [Fact]
    public void ShowInterWithDelayShowsAnInterstitialAfterItsDelayThenTheSubscriptionOffer()
    {
        Start();
        // Stepping 61 seconds first gets past the wait before the first interstitial, which
        // InterstitialsWaitForEachRemoteCondition shows refusing the "early" call.
        EngineHost.Step(61f);

        Get<AdsManager>().ShowInter(AppLovinInterstitialPlacement.FinalPopUp.ToString(), true);
        // With the delay flag, nothing has ended after 1 second but the interstitial has ended
        // after 2, so the delay falls between 1 and 2 seconds of stepped time.
        EngineHost.Step(1f);
        Assert.Empty(ads);
        EngineHost.Step(1f);

        Assert.Equal(new[] { "interstitial FinalPopUp" }, ads);
        // The interstitial's end opens the subscription offer, and that popup pauses the game with
        // timeScale 0.
        Assert.True(Shown("GameSubscriptionScreen"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void InterstitialsWaitForEachRemoteCondition()
    {
        Start();
        var adsManager = Get<AdsManager>();
        Assert.True(adsManager.AdsEnabled);

        // At start no interstitial is allowed yet.
        adsManager.ShowInter("early", false);
        Assert.Empty(ads);

        EngineHost.Step(61f);
        adsManager.ShowInter("first", false);
        // "too_soon" comes right after "first" and is refused, so interstitials need a gap between
        // them.
        adsManager.ShowInter("too_soon", false);
        Assert.Equal(new[] { "interstitial first" }, ads);

        // Moving the last interstitial 31 seconds back satisfies that gap. The refused
        // "after_rewarded" then shows that a rewarded video starts a wait of its own.
        Get<DataManager>().SaveInfo.LastInterDate = DateTime.UtcNow.AddSeconds(-31);
        adsManager.ShowRewarded("coins");
        adsManager.ShowInter("after_rewarded", false);
        Assert.Equal(new[] { "interstitial first", "rewarded coins" }, ads);

        // The last rewarded watch is also moved 31 seconds back. This leaves the disabled "off"
        // placement as the only thing refusing that call, while "second" goes through.
        adsManager.AdsPlacementsEnableStates["off"] = false;
        Get<DataManager>().GameData.adsData.SaveLastRewardedWatch(DateTime.UtcNow.AddSeconds(-31).Ticks);
        adsManager.ShowInter("off", false);
        adsManager.ShowInter("second", false);
        Assert.Equal(new[] { "interstitial first", "rewarded coins", "interstitial second" }, ads);
    }

    [Fact]
    public void PlayRewardedCallsBackAndKeepsItsBreakBetweenVideos()
    {
        Start();
        var adsManager = Get<AdsManager>();
        var results = new List<string>();
        var failed = new List<string>();
        adsManager.RewardedFailed += adInfo => failed.Add(adInfo.Tag);

        // The first video plays. The second, right after it, is refused, and its failure is
        // reported both to its own callback and to RewardedFailed.
        adsManager.PlayRewarded(AdsManager.RewardedType.StageUpgrade, (reward, adInfo) => results.Add("end " + adInfo.Tag), adInfo => results.Add("failed " + adInfo.Tag), false);
        adsManager.PlayRewarded(AdsManager.RewardedType.WeaponUpgrade, (reward, adInfo) => results.Add("end " + adInfo.Tag), adInfo => results.Add("failed " + adInfo.Tag), false);
        // Passing true as the last argument lets this video play despite the break that refused
        // the one before it.
        adsManager.PlayRewarded(AdsManager.RewardedType.WeaponUnlock, (reward, adInfo) => results.Add("end " + adInfo.Tag), adInfo => results.Add("failed " + adInfo.Tag), true);

        // Each RewardedType is reported by a snake_case tag; for example, StageUpgrade becomes
        // "stage_upgrade".
        Assert.Equal(new[] { "end stage_upgrade", "failed weapon_upgrade", "end weapon_unlock" }, results);
        Assert.Equal(new[] { "weapon_upgrade" }, failed);
        // The refused video raises no OnRewardedVideoEnd, so ads holds only the two videos that
        // played.
        Assert.Equal(new[] { "rewarded stage_upgrade", "rewarded weapon_unlock" }, ads);
    }

    [Fact]
    public void TheRewardedVideoOfAnAdditionalOfferIsNamedForIt()
    {
        Start();
        var adsManager = Get<AdsManager>();
        var names = new List<string>();
        adsManager.RewardedEnd += (reward, adInfo) => names.Add(reward.Name);
        var x2 = new List<RewardedVideoEvent> { RewardedVideoEvent.Multiplyreward_x2 };

        // While the additional offer is set, only the call with an empty event list takes its
        // name. The call that lists Multiplyreward_x2, and the call after
        // RemoveAdditionalRewarded, both give "Rewarded". All three calls end, unlike the second
        // PlayRewarded call above.
        adsManager.SetAdditionalRewarded(RewardedVideoEvent.Multiplyreward_x2);
        adsManager.ShowRewardedVideo(x2, adsManager.AlternativeObject, AdPlacements.Rewarded);
        adsManager.ShowRewardedVideo(new List<RewardedVideoEvent>(), adsManager.AlternativeObject, AdPlacements.Rewarded);
        adsManager.RemoveAdditionalRewarded();
        adsManager.ShowRewardedVideo(new List<RewardedVideoEvent>(), adsManager.AlternativeObject, AdPlacements.Rewarded);

        Assert.Equal(new[] { "Rewarded", "additional_rewarded_name", "Rewarded" }, names);
    }

    [Fact]
    public void SubscriptionPopupPausesKeepsOpenOnRefusedPurchasesAndResumesOnClose()
    {
        Start();
        Get<ShowSubscriptionPopupSignal>().Dispatch();
        EngineHost.Frame();
        Assert.True(Shown("GameSubscriptionScreen"));
        Assert.Equal(0f, Time.timeScale);
        int failures = 0;
        // The listener is added before the clicks, so failures counts only the two purchases
        // below.
        Get<IAPManager>().OnPurchaseFailed.AddListener(() => failures++);

        // TestPurchaseResult is not turned on in this test. Each subscription button therefore
        // fails once, the popup stays open and ads stay on.
        Assert.True(EngineHost.Click("PopupWeeklySubscription"));
        Assert.True(EngineHost.Click("PopupAnnualSubscription"));

        Assert.Equal(2, failures);
        Assert.True(Shown("GameSubscriptionScreen"));
        Assert.True(Get<DataManager>().SaveInfo.ShowAds);

        // Closing the popup undoes its pause by putting timeScale back to 1.
        Assert.True(EngineHost.Click("CloseSubscriptionPopup"));
        Assert.False(Shown("GameSubscriptionScreen"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PaidSubscriptionClosesThePopupAndTurnsInterstitialsOff()
    {
        Start();
        // Stepping past the startup wait means the empty ads at the end comes from the
        // subscription, not from the interstitial wait.
        EngineHost.Step(61f);
        Get<ShowSubscriptionPopupSignal>().Dispatch();
        EngineHost.Frame();
        // The switch is turned on after the popup is open, so only the purchase from this click is
        // paid.
        NornemexInAppStore.TestPurchaseResult = true;

        Assert.True(EngineHost.Click("PopupMonthlySubscription"));

        Assert.False(Shown("GameSubscriptionScreen"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<IAPManager>().IsSubscriptionActive());
        Assert.False(Get<DataManager>().SaveInfo.ShowAds);
        Get<AdsManager>().ShowInter("after_subscription", false);
        Assert.Empty(ads);
    }

    [Fact]
    public void StarterPackPopupCountsDownKeepsOpenOnRefusedPurchasesAndResumesOnClose()
    {
        Start();
        Get<ShowStarterPackPopupSignal>().Dispatch();
        EngineHost.Frame();
        Assert.True(Shown("StarterPackPopup"));
        Assert.Equal(0f, Time.timeScale);
        // The countdown is written as two-digit minutes and seconds, and the pattern accepts
        // anything from 04:00 to 05:59.
        Assert.Matches("^0[45]:[0-5][0-9]$", GameObject.Find("StarterPackTimer").GetComponent<TMP_Text>().text);
        // The coins are recorded here so the asserts can show that refused buys grant nothing.
        int coins = Get<CurrencyManager>().GetCurrency(CurrencyType.Coins).Amount;

        Assert.True(EngineHost.Click("BuyStarterPack"));
        Assert.True(EngineHost.Click("BuyStarterPack"));
        Assert.True(Shown("StarterPackPopup"));
        Assert.Equal(coins, Get<CurrencyManager>().GetCurrency(CurrencyType.Coins).Amount);

        Assert.True(EngineHost.Click("CloseStarterPack"));
        // Half a second is stepped before the check, so the popup need not disappear in the same
        // frame as the close click.
        EngineHost.Step(0.5f);
        Assert.False(Shown("StarterPackPopup"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PaidStarterPackGrantsThePackOnceAndThePopupNoLongerOpens()
    {
        Start();
        Get<ShowStarterPackPopupSignal>().Dispatch();
        EngineHost.Frame();
        int coins = Get<CurrencyManager>().GetCurrency(CurrencyType.Coins).Amount;
        NornemexInAppStore.TestPurchaseResult = true;

        Assert.True(EngineHost.Click("BuyStarterPack"));
        EngineHost.Step(0.5f);

        Assert.False(Shown("StarterPackPopup"));
        Assert.Equal(1f, Time.timeScale);
        // The paid pack grants 500 coins and marks the pack as bought in both PlayerOptions and
        // IAPManager.
        Assert.Equal(coins + 500, Get<CurrencyManager>().GetCurrency(CurrencyType.Coins).Amount);
        Assert.True(Get<PlayerOptions>().StarterPackBought);
        Assert.True(Get<IAPManager>().IsStarterPackPurchased());

        StarterPackProduct product = MetaScene.StarterPack;
        // Applying the pack product again, then asking for the popup, leaves the coins at coins +
        // 500 and opens nothing; this is the "once" in the test name.
        product.Apply();
        Get<ShowStarterPackPopupSignal>().Dispatch();
        Assert.Equal(coins + 500, Get<CurrencyManager>().GetCurrency(CurrencyType.Coins).Amount);
        Assert.False(Shown("StarterPackPopup"));
    }

    [Fact]
    public void StarterPackOfferEndsWhenItsTimeFromTheFirstShowRunsOut()
    {
        Start();
        // A first show 301 seconds ago puts the offer past its time, so the dispatch below opens
        // no popup and the game keeps running.
        Get<DataManager>().SaveInfo.StarterPackShowingDate = DateTime.UtcNow.AddSeconds(-301);

        Get<ShowStarterPackPopupSignal>().Dispatch();

        Assert.False(Shown("StarterPackPopup"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void IAPManagerAnswersFromTheMetaStore()
    {
        Start();
        var iap = Get<IAPManager>();
        // At start the first purchase already counts as acquired, while no upgrade, subscription
        // or starter pack is owned.
        Assert.True(iap.IsFirstPurchaseAcquired);
        Assert.False(iap.PurchaseUpgradeExist(ProductConst.MIN_DAMAGE_ID) || iap.IsSubscriptionActive() || iap.IsStarterPackPurchased());

        // Adding ids to the static Owned set is enough for IAPManager's answers to change; no
        // purchase is made.
        NornemexInAppStore.Owned.Add(ProductConst.MIN_DAMAGE_ID);
        NornemexInAppStore.Owned.Add(ProductConst.MIN_DAMAGE_ID + "_pack2");
        NornemexInAppStore.Owned.Add(MetaScene.AnnualId);

        Assert.True(iap.PurchaseUpgradeExist(ProductConst.MIN_DAMAGE_ID));
        // Only the base id and its "_pack2" form are owned, so pack 1 stays false while pack 2 is
        // true.
        Assert.False(iap.PurchasePack1Exist(ProductConst.MIN_DAMAGE_ID));
        Assert.True(iap.PurchasePack2Exist(ProductConst.MIN_DAMAGE_ID));
        Assert.True(iap.IsSubscriptionActive());
    }

    [Fact]
    public void RevenueCatStoreInitialisesPurchasesUpdatesAndRestoresThroughItsEvents()
    {
        var catalog = new List<Catalog.Product>
        {
            new Catalog.Product { IOSProductID = "rc.coins", GooglePlayProductID = "rc.coins", Type = Catalog.Product.ProductType.Consumable },
            new Catalog.Product { IOSProductID = "rc.vip.week", GooglePlayProductID = "rc.vip.week", Type = Catalog.Product.ProductType.Subscription },
            new Catalog.Product { IOSProductID = "rc.vip.year", GooglePlayProductID = "rc.vip.year", Type = Catalog.Product.ProductType.Subscription },
        };
        var store = new RevenueCatStoreImp("test_api_key");
        var events = new List<string>();
        store.OnStoreInitialized += () => events.Add("initialized");
        store.OnStoreProductsRetrieved += products => events.Add("retrieved " + products.Length);
        store.OnStorePurchaseSuccessForProduct += product => events.Add("bought " + product.productId);
        store.OnStorePurchaseFailedWithError += (error, product) => events.Add(error + " " + product.productId);
        store.OnStoreSubscriptionUpdateSuccessWithProduct += product => events.Add("updated " + product.productId);
        store.OnStoreRestorePurchasesResult += products => events.Add("restored " + string.Join(",", Array.ConvertAll(products, p => p.productId)));

        // Initialize reports the products it retrieved (3) before it reports that the store is
        // initialized.
        store.Initialize(catalog);
        store.PurchaseProduct(store.GetProduct("rc.vip.week"));
        // Payments are approved only between the two purchases. The first is reported as
        // ERROR_PAYMENT_USER_CANCELED and the second as bought.
        Purchases.PaymentsApproved = true;
        store.PurchaseProduct(store.GetProduct("rc.vip.week"));
        // The update from week to year is reported with the new product, and the restore that
        // follows lists only rc.vip.year, not the replaced week subscription.
        store.UpdateSubscription(store.GetProduct("rc.vip.week"), store.GetProduct("rc.vip.year"));
        store.RestorePurchases();

        Assert.Equal(new[]
        {
            "retrieved 3", "initialized", "ERROR_PAYMENT_USER_CANCELED rc.vip.week", "bought rc.vip.week", "updated rc.vip.year",
            "restored rc.vip.year",
        }, events);
    }
}
