// Pause, the hero's and the towers' upgrades, the camp's repair and the rewarded coins button (003), each
// started from the host's scene as a player would reach it; then the rules those jobs rest on.
using System;
using System.IO;
using Host;
using RenteVio.HomaBelly;
using TMPro;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class UpgradesTests : GameTest
{
    /// <summary>
    /// Unlike the shared start, this resets the engine, turns ads on, loads the scene and runs a
    /// single frame, without waiting out the intro.
    /// </summary>
    new static void Start()
    {
        EngineHost.Reset();
        // Ads are on before loading, so each fact starts with rewarded ads succeeding; facts that
        // need a failure switch them off afterwards.
        HomaBelly.Instance.AdsAvailable = true;
        HostScene.Load();
        EngineHost.Frame();
    }

    /// <summary>
    /// Coins start at 100 in these facts: one rewarded click shows 150.
    /// </summary>
    static int Coins => Get<CurrencyManager>().Gold;

    /// <summary>The hero is put at the point (the player walks there; walking is the level's job).</summary>
    static void HeroTo(string name, float seconds = 0.5f)
    {
        var hero = UnityEngine.Object.FindObjectOfType<PlayerCharacterView>().transform;
        // null puts the hero at (0,0,10), the spot these facts use to leave a point; the step then
        // gives the point time to react.
        hero.position = name == null ? new Vector3(0, 0, 10) : GameObject.Find(name).transform.position;
        EngineHost.Step(seconds);
    }

    [Fact]
    public void PauseStopsGameTimeAndAdUpdatesUntilContinue()
    {
        Start();
        Assert.True(EngineHost.Click("PlayButton"));
        EngineHost.Frame();

        Assert.True(EngineHost.Click("PauseButton"));
        EngineHost.Frame();
        Assert.Contains("PausePopup", EngineHost.Describe());
        // Pausing sets timeScale to 0 and halts the ad updates; Time.time then stays fixed over
        // two stepped seconds.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(HomaBelly.Instance.UpdatesHalted);
        Assert.Contains(StatesManager.State.Paused, Get<StatesManager>().CurrentState);
        float gameTime = Time.time;
        EngineHost.Step(2);
        Assert.Equal(gameTime, Time.time);

        // Continue undoes each of these: popup gone, scale 1, updates resumed, Paused removed from
        // the states.
        Assert.True(EngineHost.Click("ContinueButton"));
        EngineHost.Frame();
        Assert.DoesNotContain("PausePopup", EngineHost.Describe());
        Assert.Equal(1f, Time.timeScale);
        Assert.False(HomaBelly.Instance.UpdatesHalted);
        Assert.DoesNotContain(StatesManager.State.Paused, Get<StatesManager>().CurrentState);
    }

    [Fact]
    public void RewardedCoinsButtonAddsItsAmountOnEveryRewardedClick()
    {
        Start();
        // Each rewarded click adds the shown 50: 100 → 150 → 200.
        Assert.Equal("50", Text("RewardedCoinsAmount"));

        Assert.True(EngineHost.Click("RewardedCoinsButton"));
        Assert.Equal(150, Coins);
        Assert.True(EngineHost.Click("RewardedCoinsButton"));
        Assert.Equal(200, Coins);
        Assert.Equal("Coins 200", Text("CoinsLabel"));
    }

    [Fact]
    public void RewardedCoinsButtonAddsNothingWhenTheAdFailsAndWorksAgainAfter()
    {
        Start();
        HomaBelly.Instance.AdsAvailable = false;
        // The click still registers, but with no ad the balance stays at 100; once ads return the
        // next click pays 50.
        Assert.True(EngineHost.Click("RewardedCoinsButton"));
        Assert.Equal(100, Coins);

        HomaBelly.Instance.AdsAvailable = true;
        Assert.True(EngineHost.Click("RewardedCoinsButton"));
        Assert.Equal(150, Coins);
    }

    [Fact]
    public void TowerPointsBuildUpgradeAndSellTheirTowers()
    {
        Start();
        Assert.True(EngineHost.Click("PlayButton"));
        var point1 = GameObject.Find("TowerPoint1").GetComponent<TowerPointView>();
        var point2 = GameObject.Find("TowerPoint2").GetComponent<TowerPointView>();

        // Entering an empty point builds with coins: 100 → 70 for the first tower and 70 → 40 for
        // the second, 30 each.
        HeroTo("TowerPoint1");
        Assert.NotNull(point1.Tower);
        Assert.Equal(70, Coins);
        HeroTo("TowerPoint2");
        Assert.NotNull(point2.Tower);
        Assert.Equal(40, Coins);
        HeroTo(null);
        // The hero has left point 2 before the grant; 40 + 100 = 140 coins when point 1 is entered
        // again.
        Get<CurrencyManager>().AddCurrency(CurrencyType.Coins, 100);

        HeroTo("TowerPoint1");
        Assert.Contains("TowerUpgradePopup", EngineHost.Describe());
        // Upgrade costs 60 and selling pays 15 at level 1; upgrading from 140 leaves 80, raises
        // the point's stage to 2 and closes the popup.
        Assert.Equal("-60<sprite name=\"Token\">", Text("TowerUpgradeCost"));
        Assert.Equal("15", Text("TowerSellPrice"));
        Assert.Equal("1", Text("TowerLevel"));
        Assert.True(EngineHost.Click("UpgradeTower"));
        EngineHost.Step(1);
        Assert.Equal(80, Coins);
        Assert.Equal(2, point1.CurrentUpgradingStageNum);
        Assert.DoesNotContain("TowerUpgradePopup", EngineHost.Describe());

        // Leaving and entering again is needed for the second point's popup to open.
        HeroTo(null);
        HeroTo("TowerPoint2");
        Assert.True(EngineHost.Click("SellTower"));
        EngineHost.Step(1);
        // Selling the second tower adds its 15: 80 → 95, and the empty point shows its build menu.
        Assert.Equal(95, Coins);
        Assert.Null(point2.Tower);
        Assert.Contains("TowerPoint2BuildMenu", EngineHost.Describe());
    }
    [Fact]
    public void HeroUpgradeButtonOpensThePopupAndARewardedAdRaisesTheStage()
    {
        Start();
        Assert.True(EngineHost.Click("UpgradePlayerButton"));
        EngineHost.Frame();
        Assert.Contains("PlayerUpgradePopup", EngineHost.Describe());
        // At stage 0 the cost and the gold both read 100.
        Assert.Equal("100", Text("HeroUpgradeCost"));
        Assert.Equal("100", Text("HeroUpgradeGold"));

        // A rewarded ad pays for the upgrade, so coins stay 100 while the shown cost doubles each
        // stage: 100, 200, 400.
        Assert.True(EngineHost.Click("UpgradeHero"));
        Assert.Equal(1, Get<DataManager>().SaveInfo.PlayerUpgradingStage);
        Assert.Equal("200", Text("HeroUpgradeCost"));
        Assert.True(EngineHost.Click("UpgradeHero"));
        Assert.Equal(2, Get<DataManager>().SaveInfo.PlayerUpgradingStage);
        Assert.Equal("400", Text("HeroUpgradeCost"));
        Assert.Equal(100, Coins);
        var hero = UnityEngine.Object.FindObjectOfType<PlayerCharacterView>();
        // At stage 2 the hero's private maxHitpoints is 200 and maxMovingSpeed 7.
        Assert.Equal(200f, EngineHost.GetField<float>(hero, "maxHitpoints"));
        Assert.Equal(7f, EngineHost.GetField<float>(hero, "maxMovingSpeed"));

        // The last level is reached: the button refuses.
        Assert.False(EngineHost.Click("UpgradeHero"));
        // Stage 2 is the last here: the refused click leaves it at 2.
        Assert.Equal(2, Get<DataManager>().SaveInfo.PlayerUpgradingStage);
    }

    [Fact]
    public void HeroUpgradeWithAFailedAdRaisesNothing()
    {
        Start();
        Assert.True(EngineHost.Click("UpgradePlayerButton"));
        // Ads go off only after the popup opens, so the popup is reached but the upgrade fails:
        // stage 0, cost 100, coins 100.
        HomaBelly.Instance.AdsAvailable = false;
        Assert.True(EngineHost.Click("UpgradeHero"));
        Assert.Equal(0, Get<DataManager>().SaveInfo.PlayerUpgradingStage);
        Assert.Equal("100", Text("HeroUpgradeCost"));
        Assert.Equal(100, Coins);
    }

    [Fact]
    public void CampUpgradePopupPaysAndRaisesTwoStatsAndClosesByItsButton()
    {
        Start();
        var camp = UnityEngine.Object.FindObjectOfType<PlayerCampView>();
        // A 0.2 s stay in the camp opens its popup; at level 0 the next hit point value reads 50.
        HeroTo("Camp", 0.2f);
        Assert.Contains("CampUpgradePopup", EngineHost.Describe());
        Assert.Equal("Level 0", Text("CampHitPointsLevel"));
        Assert.Equal("50", Text("CampHitPointsNext"));

        // Two upgrades from 100 coins leave 50, and the coin label follows.
        Assert.True(EngineHost.Click("UpgradeCampHitPoints"));
        Assert.True(EngineHost.Click("UpgradeCampDamage"));
        Assert.Equal(50, Coins);
        Assert.Equal("Coins 50", Text("CoinsLabel"));
        // At level 1 hit points read now 50 and next 100, damage now 5 and next 10, and the save
        // records damage at stage 1.
        Assert.Equal(("Level 1", "50", "100"), (Text("CampHitPointsLevel"), Text("CampHitPointsNow"), Text("CampHitPointsNext")));
        Assert.Equal(("Level 1", "5", "10"), (Text("CampDamageLevel"), Text("CampDamageNow"), Text("CampDamageNext")));
        Assert.Equal(1, Get<DataManager>().SaveInfo.CampStatsInfos.Find(value => value.Type == CampStatsType.Damage).StageNum);
        // The camp follows: its labels, its maximum hit points and the repair that now needs paying.
        Assert.Equal("150", GameObject.Find("CampHitPointsValue").GetComponent<TMP_Text>().text);
        Assert.Equal("15", GameObject.Find("CampDamageValue").GetComponent<TMP_Text>().text);
        Assert.False(camp.IsMaxHitPoints);
        Assert.Equal("50", Text("CampCoins"));
        Assert.Equal(100f / 150f, GameObject.Find("CampHitpoints").GetComponent<UnityEngine.UI.Slider>().value, 3);

        // The close button hides the popup.
        Assert.True(EngineHost.Click("CloseCampPopup"));
        Assert.DoesNotContain("CampUpgradePopup", EngineHost.Describe());
    }

    [Fact]
    public void CampUpgradeWithoutEnoughCoinsOrAtTheLastStageIsRefusedAndNothingPaid()
    {
        Start();
        // 100 − 75 = 25 coins are too few for the hit point upgrade, so nothing is paid and no
        // stat info is saved.
        Get<CurrencyManager>().RemoveCurrency(CurrencyType.Coins, 75);
        HeroTo("Camp", 0.2f);
        Assert.True(EngineHost.Click("UpgradeCampHitPoints"));
        Assert.Equal(25, Coins);
        Assert.Equal("Level 0", Text("CampHitPointsLevel"));
        Assert.Empty(Get<DataManager>().SaveInfo.CampStatsInfos);

        // From 225 coins two damage upgrades pay 60 in all and leave 165; the third is refused at
        // stage 2, where now and next both read 10.
        Get<CurrencyManager>().AddCurrency(CurrencyType.Coins, 200);
        Assert.True(EngineHost.Click("UpgradeCampDamage"));
        Assert.True(EngineHost.Click("UpgradeCampDamage"));
        Assert.True(EngineHost.Click("UpgradeCampDamage"));
        Assert.Equal(165, Coins);
        Assert.Equal(("Level 2", "10", "10"), (Text("CampDamageLevel"), Text("CampDamageNow"), Text("CampDamageNext")));

        // Leaving the camp closes the popup.
        HeroTo(null);
        Assert.DoesNotContain("CampUpgradePopup", EngineHost.Describe());
    }

    [Fact]
    public void StandingInTheCampPaysCoinsUntilItIsRepaired()
    {
        Start();
        var camp = UnityEngine.Object.FindObjectOfType<PlayerCampView>();
        bool healed = false;
        // The camp's full-heal signal is listened to directly, to see the repair finish.
        camp.OnCampFullHealedSignal.AddListener(() => healed = true);
        // 30 damage shows a repair of 30 coins.
        Get<OnPlayerCampAttackedSignal>().Dispatch(30f);
        Assert.Equal("30", Text("CampCoins"));

        // Three seconds in the camp repair it fully: 100 → 70 coins and 100 hit points.
        HeroTo("Camp", 3);
        Assert.True(camp.IsMaxHitPoints);
        Assert.True(healed);
        Assert.Equal(70, Coins);
        Assert.Equal(100f, Get<DataManager>().PlayerCampDataObject.CurrentHitPoints);
        Assert.Equal("0", Text("CampCoins"));

        // At full health the hero standing there pays nothing more.
        HeroTo("Camp", 2);
        Assert.Equal(70, Coins);

        // A repair under ten coins, or of the last hit point, is paid once and heals the camp whole.
        foreach (var damage in new[] { 5f, 1f })
        {
            // The 5 and 1 damage cost 6 coins together: 70 → 64.
            Get<OnPlayerCampAttackedSignal>().Dispatch(damage);
            HeroTo("Camp", 3);
            Assert.True(camp.IsMaxHitPoints);
        }
        Assert.Equal(64, Coins);
        Assert.Equal("0", Text("CampCoins"));
    }

    [Fact]
    public void CampRepairWithTooFewCoinsPaysWhatThereIsAndHealsPart()
    {
        Start();
        var camp = UnityEngine.Object.FindObjectOfType<PlayerCampView>();
        // 60 damage leaves 40 hit points; with 100 − 80 = 20 coins the repair spends all 20 and
        // leaves the camp at 50, below full.
        Get<OnPlayerCampAttackedSignal>().Dispatch(60f);
        Get<CurrencyManager>().RemoveCurrency(CurrencyType.Coins, 80);

        HeroTo("Camp", 3);
        Assert.Equal(0, Coins);
        Assert.False(camp.IsMaxHitPoints);
        Assert.Equal(50f, Get<DataManager>().PlayerCampDataObject.CurrentHitPoints);
    }
    [Fact]
    public void TowerUpgradeWithoutEnoughCoinsIsRefusedUntilTheCoinsCome()
    {
        Start();
        var point = GameObject.Find("TowerPoint1").GetComponent<TowerPointView>();
        HeroTo("TowerPoint1");
        HeroTo(null);
        // Building at point 1 cost 30 (100 → 70); removing 30 more leaves 40, under the 60
        // upgrade.
        Get<CurrencyManager>().RemoveCurrency(CurrencyType.Coins, 30);
        Assert.Equal(40, Coins);

        HeroTo("TowerPoint1");
        Assert.Equal("Not Enough! <sprite name=\"Token\">", Text("TowerUpgradeCost"));
        // The refused click returns false and leaves coins and stage unchanged.
        Assert.False(EngineHost.Click("UpgradeTower"));
        Assert.Equal(40, Coins);
        Assert.Equal(1, point.CurrentUpgradingStageNum);

        // The popup follows the coins.
        Get<CurrencyManager>().AddCurrency(CurrencyType.Coins, 20);
        // At 60 coins the label shows the cost again without leaving the point; the upgrade then
        // spends all 60.
        Assert.Equal("-60<sprite name=\"Token\">", Text("TowerUpgradeCost"));
        Assert.True(EngineHost.Click("UpgradeTower"));
        Assert.Equal(0, Coins);
        Assert.Equal(2, point.CurrentUpgradingStageNum);
    }

    [Fact]
    public void EmptyPointWithoutEnoughCoinsBuildsNothingAndLeavingClosesThePopup()
    {
        Start();
        // 25 coins are under the 30 a tower costs, so none is built; with 5 more the next visit
        // builds and spends all 30.
        Get<CurrencyManager>().RemoveCurrency(CurrencyType.Coins, 75);
        HeroTo("TowerPoint1");
        Assert.Null(GameObject.Find("TowerPoint1").GetComponent<TowerPointView>().Tower);
        Assert.Equal(25, Coins);

        Get<CurrencyManager>().AddCurrency(CurrencyType.Coins, 5);
        HeroTo(null);
        HeroTo("TowerPoint1");
        Assert.Equal(0, Coins);
        HeroTo(null);
        HeroTo("TowerPoint1");
        // Visiting the point once it has a tower opens the upgrade popup; leaving closes it.
        Assert.Contains("TowerUpgradePopup", EngineHost.Describe());
        HeroTo(null);
        Assert.DoesNotContain("TowerUpgradePopup", EngineHost.Describe());
    }
}
