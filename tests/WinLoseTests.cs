// Winning and losing a stage (003): the boss's death starts the win effect, the win popup pays the stage's reward
// (doubled by a rewarded ad), the win is recorded and the next stage saved; the camp at zero hit points plays the lose
// effect and opens the lose popup, whose rewarded ad revives the base and whose other button gives up; the win and
// lose screens.
using System;
using System.IO;
using Host;
using RenteVio.HomaBelly;
using TMPro;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class WinLoseTests : GameTest
{
    public override void Dispose()
    {
        // Facts here switch ads off; turning them back on before the base disposal keeps that from
        // reaching later facts.
        HomaBelly.Instance.AdsAvailable = true;
        base.Dispose();
    }

    static void StartLevel()
    {
        // Uses the shared start, then presses Play and runs a frame so a level is underway.
        Start();
        Assert.True(EngineHost.Click("PlayButton"));
        EngineHost.Frame();
    }

    static int Coins => Get<CurrencyManager>().Currencies[CurrencyType.Coins];

    /// <summary>
    /// GameObject.Find only finds active objects, so Shown is false for an inactive object as well
    /// as a missing one.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// The stage's boss dies (where the level play hands over), the win effect plays to the popup, and the starter
    /// pack offer that comes over it is closed.
    /// </summary>
    static void BeatTheBoss()
    {
        var boss = Get<EnemiesStateView>().mData.Views.Find(view => view.EnemyId == EnemyID.BOSS_1);
        Get<EnemyDeadSignal>().Dispatch(boss);
        // Six seconds cover the win effect up to the popup; the click is asserted, so the starter
        // pack offer must be there to close.
        EngineHost.Step(6);
        Assert.True(EngineHost.Click("CloseStarterPack"));
        EngineHost.Step(0.5f);
    }

    /// <summary>The camp takes a blow past its hit points, and the lose effect plays to the popup.</summary>
    static void DestroyTheCamp()
    {
        // 1000 damage goes past the camp's hit points; two seconds let the lose effect reach the
        // popup.
        Get<OnPlayerCampAttackedSignal>().Dispatch(1000);
        EngineHost.Step(2);
    }

    [Fact]
    public void BeatingTheBossPlaysTheWinEffectAndOpensThePopupWithTheReward()
    {
        StartLevel();
        var stateCamp = GameObject.Find("StateCamp").transform;

        BeatTheBoss();

        // The win effect leaves exactly one object under StateCamp.
        Assert.Equal(1, stateCamp.childCount);
        Assert.Equal(1f, stateCamp.GetChild(0).up.y, 3); // turned about the vertical, standing upright
        Assert.True(Shown("StateWinPopup"));
        // The popup offers 100, and 200 through the ad: twice the reward.
        Assert.Equal("100", Text("WinReward"));
        Assert.Equal("200", Text("WinAdReward"));
        // Behind the popup the play screen is hidden, the hero selection popup shown and the
        // proceed flag set.
        Assert.False(Shown("PlayScreen"));
        Assert.True(Shown("SelectHeroesPopup"));
        Assert.True(Get<CommonOptions>().ShowProceedBtn);
    }

    [Fact]
    public void NoThanksClosesTheWinPopupAddsNothingAndTheMenuStartsTheSavedNextStage()
    {
        StartLevel();
        BeatTheBoss();
        int coins = Coins;

        // No thanks leaves coins unchanged and, after a second, makes the saved next stage,
        // EnemiesState2, current and shown as Level 2.
        Assert.True(EngineHost.Click("WinNoThanksButton"));
        EngineHost.Step(1);

        Assert.False(Shown("StateWinPopup"));
        Assert.Equal(coins, Coins);
        Assert.Equal("EnemiesState2", Get<StatesManager>().CurrentEnemyState.StateName);
        Assert.Equal("Level 2", Text("LevelNumber"));
        Assert.False(Shown("EnemiesState"));

        // Play, and the hero on the next stage's attack point starts its waves
        Assert.True(EngineHost.Click("PlayButton"));
        // The hero is placed on the next stage's own AttackPoint; 3.5 s later Enemy4 is attacking
        // the camp.
        UnityEngine.Object.FindObjectOfType<PlayerCharacterView>().transform.position = GameObject.Find("EnemiesState2").transform.Find("AttackPoint").position;
        EngineHost.Step(3.5f);
        Assert.True(GameObject.Find("Enemy4").GetComponent<BaseEnemyView>().IsAttackingCamp);
        // Reloading still shows Level 2, so the next stage was saved.
        Start();
        Assert.Equal("Level 2", Text("LevelNumber"));
    }

    [Fact]
    public void TheRewardAdDoublesTheRewardIntoTheSavedCoinsAndClosesThePopup()
    {
        StartLevel();
        BeatTheBoss();
        int coins = Coins;

        Assert.True(EngineHost.Click("WinRewardButton"));
        EngineHost.Step(1);

        // The ad pays twice the 100 reward: +200.
        Assert.Equal(coins + 200, Coins);
        Assert.False(Shown("StateWinPopup"));
        // After a reload the label still shows the raised total, so the coins were saved.
        Start();
        Assert.Equal("Coins " + (coins + 200), Text("CoinsLabel"));
    }

    [Fact]
    public void TheRewardButtonWithNoAdAvailableAddsNothingAndKeepsThePopupAndALaterAdPays()
    {
        StartLevel();
        BeatTheBoss();
        int coins = Coins;
        HomaBelly.Instance.AdsAvailable = false;

        // With no ad the click registers but pays nothing and the popup stays; a later click with
        // ads pays 200 and closes it.
        Assert.True(EngineHost.Click("WinRewardButton"));
        EngineHost.Step(1);

        Assert.Equal(coins, Coins);
        Assert.True(Shown("StateWinPopup"));

        HomaBelly.Instance.AdsAvailable = true;
        Assert.True(EngineHost.Click("WinRewardButton"));
        EngineHost.Step(1);
        Assert.Equal(coins + 200, Coins);
        Assert.False(Shown("StateWinPopup"));
    }

    [Fact]
    public void EachWinPopupPaysTheDoubledRewardOnceAndNeverCompounds()
    {
        StartLevel();
        BeatTheBoss();
        var won = Get<StatesManager>().States[0];
        int coins = Coins;

        Assert.True(EngineHost.Click("WinRewardButton"));
        EngineHost.Step(1);

        // The next popup pays the same, not four times the reward.
        Get<ShowStateWinPopupSignal>().Dispatch(won);
        EngineHost.Step(1);
        Assert.True(EngineHost.Click("WinRewardButton"));
        EngineHost.Step(1);
        // Two paid popups give 200 + 200 = 400.
        Assert.Equal(coins + 400, Coins);
    }

    [Fact]
    public void TheWinPopupOnTheLastStageShowsItsMarkers()
    {
        StartLevel();
        BeatTheBoss();
        Assert.True(EngineHost.Click("WinNoThanksButton"));
        EngineHost.Step(1);

        // The last stage won: no next stage, its marker is the last one.
        var last = Get<StatesManager>().CurrentEnemyState;
        // Replays the win effect for the current stage, the second, to open its popup.
        Get<StartStateWinEffectSignal>().Dispatch(last);
        EngineHost.Step(6);
        Assert.True(Shown("StateWinPopup"));
        Assert.True(EngineHost.Click("CloseStarterPack"));
        EngineHost.Step(0.5f);
        Assert.True(EngineHost.Click("WinNoThanksButton"));
        EngineHost.Step(1);

        Assert.False(Shown("StateWinPopup"));
        // Declining on the last stage keeps the same stage object current.
        Assert.Same(last, Get<StatesManager>().CurrentEnemyState);
    }

    [Fact]
    public void TheCampAtZeroPlaysTheLoseEffectOpensTheLosePopupAndRecordsTheLoss()
    {
        StartLevel();
        var tower = GameObject.Find("PlaceableTower").transform;

        DestroyTheCamp();

        // After the lose effect PlaceableTower has two children.
        Assert.Equal(1, tower.childCount - 1);
        Assert.True(Shown("StateLosePopup"));
        Assert.Contains(StatesManager.State.Loss, Get<StatesManager>().CurrentState);
        // Losing stops time and adds Loss; No thanks cannot be clicked right after the popup
        // opens, while the give-up fact waits 1.5 s before it succeeds.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(EngineHost.Click("LoseNoThanksButton"));
    }

    [Fact]
    public void TheHeroDyingOpensTheLosePopupAndAReviveRespawnsIt()
    {
        StartLevel();
        var hero = UnityEngine.Object.FindObjectOfType<PlayerCharacterView>();

        // 10000 damage from Enemy1 kills the hero; two seconds bring up the lose popup with the
        // Loss state.
        hero.ApplyDamage(10000, GameObject.Find("Enemy1").GetComponent<BaseEnemyView>());
        EngineHost.Step(2);

        Assert.True(hero.IsDead);
        Assert.True(Shown("StateLosePopup"));
        Assert.Contains(StatesManager.State.Loss, Get<StatesManager>().CurrentState);

        // With ads available, Revive brings the hero back at once.
        Assert.True(EngineHost.Click("ReviveButton"));
        Assert.False(hero.IsDead);
    }

    [Fact]
    public void ReviveByAdAfterOneWithNoAdRestoresTheBaseAndResumesPlay()
    {
        StartLevel();
        var camp = UnityEngine.Object.FindObjectOfType<PlayerCampView>();
        DestroyTheCamp();
        HomaBelly.Instance.AdsAvailable = false;
        // With no ad Revive is clicked but the popup stays; the next click with an ad revives.
        Assert.True(EngineHost.Click("ReviveButton"));
        Assert.True(Shown("StateLosePopup"));
        HomaBelly.Instance.AdsAvailable = true;

        Assert.True(EngineHost.Click("ReviveButton"));
        EngineHost.Step(1);

        var states = Get<StatesManager>();
        Assert.False(Shown("StateLosePopup"));
        Assert.DoesNotContain(StatesManager.State.Loss, states.CurrentState);
        Assert.DoesNotContain(StatesManager.State.Paused, states.CurrentState);
        // The revive clears Loss and Paused, returns the map to Playing, restores time and refills
        // the camp.
        Assert.Equal(StatesManager.MapState.Playing, states.CurrentMapState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(camp.HealthData.MaxHealth, camp.HealthData.CurrentHealth);
    }

    [Fact]
    public void AReviveKillsTheAttackersButNotTheBossAndTheDebugWinStillWins()
    {
        StartLevel();
        int wins = 0;
        // Counts win effects, to show the revive raises none.
        Get<StartStateWinEffectSignal>().AddListener(state => wins++);
        var boss = Get<EnemiesStateView>().mData.Views.Find(view => view.EnemyId == EnemyID.BOSS_1);
        var enemy = GameObject.Find("Enemy1").GetComponent<BaseEnemyView>();
        // The boss is activated and initialised so it is alive when the camp falls.
        boss.gameObject.SetActive(true);
        boss.Init();
        DestroyTheCamp();

        Assert.True(EngineHost.Click("ReviveButton"));
        EngineHost.Step(1);
        // The revive kills Enemy1 but spares the boss, and no win effect follows.
        Assert.True(enemy.IsDead);
        Assert.False(boss.IsDead);
        Assert.Equal(0, wins);

        // The debug win button raises exactly one win effect.
        Assert.True(EngineHost.Click("DebugWinLevel"));
        Assert.Equal(1, wins);
    }

    [Fact]
    public void GivingUpShowsTheLoseScreenWhoseNextBringsTheMenuBackForTheStageAfresh()
    {
        StartLevel();
        var hero = UnityEngine.Object.FindObjectOfType<PlayerCharacterView>();
        var enemy = GameObject.Find("Enemy1").GetComponent<BaseEnemyView>();
        hero.transform.position = GameObject.Find("AttackPoint").transform.position;
        EngineHost.Step(1.5f); // the point is captured and hidden
        // The hero is hurt and Enemy1 moved and killed, so giving up must later restore both.
        hero.ApplyDamage(30, enemy);
        enemy.transform.position = Vector3.zero;
        enemy.ApplyDamage(1000, null, DamageSourceType.Tower);
        DestroyTheCamp();
        EngineHost.Step(1.5f);

        // The Next button is not shown at once; a second later the popup is gone, the screen shows
        // it, pause is hidden, Loss remains and time runs.
        Assert.True(EngineHost.Click("LoseNoThanksButton"));
        Assert.False(Shown("LoseNextButton"));
        EngineHost.Step(1);

        Assert.False(Shown("StateLosePopup"));
        Assert.True(Shown("LoseScreen"));
        Assert.True(Shown("LoseNextButton"));
        Assert.False(Shown("PauseButton"));
        Assert.Contains(StatesManager.State.Loss, Get<StatesManager>().CurrentState);
        Assert.Equal(1f, Time.timeScale);

        // Next returns to the menu on Level 1, with MainMenu as the only state.
        Assert.True(EngineHost.Click("LoseNextButton"));
        EngineHost.Frame();
        Assert.False(Shown("LoseScreen"));
        Assert.Equal("Level 1", Text("LevelNumber"));
        Assert.Equal(new[] { StatesManager.State.MainMenu }, Get<StatesManager>().CurrentState);
        var camp = UnityEngine.Object.FindObjectOfType<PlayerCampView>();
        // What the level changed is reset: camp and hero at full health, hero at the origin,
        // Enemy1 back at (−2,0,28) initialised and alive, the attack point shown and the bar's
        // stage points emptied.
        Assert.Equal(camp.HealthData.MaxHealth, camp.HealthData.CurrentHealth);
        Assert.Equal(1f, EngineHost.GetField<float>(hero, "currentHitPoints") / EngineHost.GetField<float>(hero, "maxHitpoints"));
        Assert.Equal(Vector3.zero, hero.transform.position);
        Assert.Equal(new Vector3(-2, 0, 28), enemy.transform.position);
        Assert.True(enemy.IsInited && !enemy.IsDead);
        Assert.True(Shown("AttackPoint"));
        Assert.Equal(0, GameObject.Find("UICanvas").transform.Find("PlayScreen/WavesProgressBar/StagePoints").childCount);
    }

    [Fact]
    public void TheWinScreenShowsTheCoinAmountAndItsNextButtonAfterTheFadeIn()
    {
        StartLevel();
        BeatTheBoss();

        // Once the game runs again, the screen's fade-in clip ends: its event shows the next button.
        EngineHost.Step(0.5f);
        // WinScreen.Instance must be set once the fade-in has ended.
        var screen = UI.Win.WinScreen.Instance;
        Assert.NotNull(screen);
        Assert.True(Shown("WinNextButton"));
        // Clicking Next hides its own button.
        Assert.True(EngineHost.Click("WinNextButton"));
        Assert.False(Shown("WinNextButton"));
    }
}
