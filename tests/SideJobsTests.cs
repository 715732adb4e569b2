// The game's side jobs (003): analytics and the Events bus, the tutorial arrow, the enemy indicator, the flag capture,
// the debug console and progress reset, and the small parts (optimisation, rate-us, loading screen, borders, haptics,
// animators and EpicToonFX scripts), each through the host's scene as the bindings join it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using MoreMountains.NiceVibrations;
using TMPro;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SideJobsTests : GameTest
{
    /// <summary>
    /// Collects everything written to Console.Out during one fact, so the analytics and review
    /// assertions can search the printed text; xUnit builds a new instance for each fact, so each
    /// log starts empty.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// The console writer in place before the redirect, kept so Dispose can put it back.
    /// </summary>
    readonly TextWriter stdout = Console.Out;

    public SideJobsTests()
    {
        Console.SetOut(log);
    }

    public override void Dispose()
    {
        // Restores the console before the base disposal runs, so later output no longer lands in
        // this fact's discarded log.
        Console.SetOut(stdout);
        base.Dispose();
    }

    /// <summary>Starts the game as the host does and lets the loading screen end the intro.</summary>
    new static void Start()
    {
        GameTest.Start();
        EngineHost.Step(3);
    }

    /// <summary>
    /// Reads the private targetTransform field of the arrow view found in the scene; the tutorial
    /// steps are checked through the name of this transform.
    /// </summary>
    static Transform ArrowTarget() => EngineHost.GetField<Transform>(UnityEngine.Object.FindObjectOfType<TutorialArrowView>(), "targetTransform");

    /// <summary>A listener on the Events bus, as a game component would subclass MonoBehaviourListener.</summary>
    class StartGameListener : MonoBehaviourListener
    {
        public List<string> Heard;
        public int Order;

        /// <summary>
        /// Order is read here, at registration, while Heard is only read when the event fires,
        /// which is why MakeListener must set Order before the object becomes active.
        /// </summary>
        protected override void AddListeners() => AddListener(Events.OnStartGame, () => Heard.Add(name), Order);
    }

    [Fact]
    public void LevelStartAndFailAreLoggedToAnalyticsWithTheLevelTheMapAndTheTime()
    {
        Start();
        EngineHost.Click("PlayButton");
        EngineHost.Step(2);
        // Two seconds of game time pass between the start and the loss, so the fail event carries
        // a time near 2.
        Get<ProcessStateLoseSignal>().Dispatch();

        var events = Get<EventsManager>();
        Assert.Equal("level_fail", events.GetCurrentEvent());
        Assert.Equal("EnemiesState1", events.Map);
        Assert.Contains("GameAnalytics design event: level_start = 1 {", log.ToString());
        // The pattern accepts 1.99… or 2 with optional decimals, because the two-second step gives
        // a float time that may land just under or just over 2.
        Assert.Matches(@"level_fail = (1\.99\d*|2(\.0\d*)?) \{.*level: 1, map: EnemiesState1", log.ToString());
    }

    [Fact]
    public void TheLevelStartReachesTheEventsListenersInOrderAndNotOnesDestroyed()
    {
        Start();
        var heard = new List<string>();
        // Created as Second, First, Gone with orders 9, 0 and 1, so registration order differs
        // from the order in which they are called.
        MakeListener("Second", 9, heard);
        MakeListener("First", 0, heard);
        var gone = MakeListener("Gone", 1, heard);
        // Unity's Destroy takes effect at the end of the frame, so the frame below is needed for
        // the destroyed listener to be gone before the click.
        UnityEngine.Object.Destroy(gone.gameObject);
        EngineHost.Frame();

        EngineHost.Click("PlayButton");

        // Lowest order first: 0 before 9; Gone, which would have fallen between them with 1, is
        // not heard.
        Assert.Equal(new[] { "First", "Second" }, heard);
    }

    /// <summary>Listeners register in Awake, so the fields are set while the object is inactive.</summary>
    static StartGameListener MakeListener(string name, int order, List<string> heard)
    {
        var host = new GameObject(name);
        // While the object is inactive, AddComponent does not run Awake; it runs on
        // SetActive(true) below, after both fields are set.
        host.SetActive(false);
        var listener = host.AddComponent<StartGameListener>();
        listener.Heard = heard;
        listener.Order = order;
        host.SetActive(true);
        return listener;
    }

    [Fact]
    public void TheTutorialArrowWalksItsStepsAndGoesAfterTheLast()
    {
        Start();
        // The steps pinned here: Camp first, TowerPoint1 once coins are gained, AttackPoint once
        // five are spent, Enemy1 once the attack starts.
        Assert.Equal("Camp", ArrowTarget().name);
        var coins = Get<CurrencyManager>();
        coins.AddCurrency(CurrencyType.Coins, 10);
        Assert.Equal("TowerPoint1", ArrowTarget().name);
        // Out of order: an enemy death while the arrow waits for coins to be spent is ignored.
        Get<EnemyDeadSignal>().Dispatch(UnityEngine.Object.FindObjectOfType<EnemyView>());
        Assert.Equal("TowerPoint1", ArrowTarget().name);
        coins.RemoveCurrency(CurrencyType.Coins, 5);
        Assert.Equal("AttackPoint", ArrowTarget().name);
        Get<StartAttackSignal>().Dispatch();
        Assert.Equal("Enemy1", ArrowTarget().name);

        // After 0.3 s the arrow sits at the target's x and two units above its y, to three decimal
        // places.
        EngineHost.Step(0.3f);
        var arrow = UnityEngine.Object.FindObjectOfType<TutorialArrowView>();
        Assert.Equal(ArrowTarget().position.x, arrow.transform.position.x, 3);
        Assert.Equal(ArrowTarget().position.y + 2, arrow.transform.position.y, 3);
    }

    [Fact]
    public void AnEnemyDeathMovesTheArrowOnlyWithTheReceivedCoinsUpgradeAndTheWinEndsIt()
    {
        Start();
        var coins = Get<CurrencyManager>();
        coins.AddCurrency(CurrencyType.Coins, 10);
        coins.RemoveCurrency(CurrencyType.Coins, 5);
        Get<StartAttackSignal>().Dispatch();
        var enemy = UnityEngine.Object.FindObjectOfType<EnemyView>();

        // Without the received-coins product owned, the death leaves the arrow on Enemy1.
        Get<EnemyDeadSignal>().Dispatch(enemy);
        Assert.Equal("Enemy1", ArrowTarget().name);

        // Marks the product as owned in the store's Owned set, so the same death now moves the
        // arrow on to the Flag.
        NornemexInAppStore.Owned.Add(ProductConst.RECEIVED_COINS_ID);
        Get<EnemyDeadSignal>().Dispatch(enemy);
        Assert.Equal("Flag", ArrowTarget().name);

        Get<ProcessStateWinSignal>().Dispatch();
        // The frame lets the deferred destruction finish, so GameObject.Find no longer sees the
        // arrow.
        EngineHost.Frame();
        Assert.Null(GameObject.Find("TutorialArrow"));
    }

    [Fact]
    public void TheIndicatorPointsAtTheEnemyThatSetOffForTheCampWhileItIsOffScreenAndAlive()
    {
        Start();
        var enemy = GameObject.Find("Enemy1").GetComponent<EnemyView>();
        enemy.Init();
        // Sends Enemy1 off toward the origin; after 1.5 s the model's CurrentEnemy must be this
        // enemy.
        enemy.StartAttackCamp(Vector3.zero, 0, 0, false);
        EngineHost.Step(1.5f);

        Assert.Same(enemy, Get<IGameModel>().CurrentEnemy);
        // At z −200 the enemy is expected off screen; the indicator must then appear below the
        // middle of the screen.
        enemy.transform.position = new Vector3(0, 0, -200);
        EngineHost.Step(0.1f);
        var arrow = GameObject.Find("OffScreenIndicatorArrow");
        Assert.NotNull(arrow);
        Assert.True(arrow.transform.position.y < Screen.height / 2f);

        // 1000 tower damage kills the enemy; the arrow is then deactivated rather than destroyed,
        // and the model drops the enemy.
        enemy.ApplyDamage(1000, null, DamageSourceType.Tower);
        EngineHost.Step(0.1f);
        Assert.False(arrow.activeSelf);
        Assert.Null(Get<IGameModel>().CurrentEnemy);
    }

    [Fact]
    public void TheHeroCapturesTheFlagByStayingAndLeavingEarlyRaisesItAgain()
    {
        Start();
        var flag = GameObject.Find("Flag").GetComponent<StateFlag>();
        var cloth = GameObject.Find("FlagCloth").transform;
        var hero = UnityEngine.Object.FindObjectOfType<PlayerCharacterView>().transform;

        hero.position = flag.transform.position;
        // One second on the flag: the ring exists and the cloth has come partway down, between 0.5
        // and 3 in y, at x 8.
        EngineHost.Step(1);
        Assert.NotNull(GameObject.Find("CaptureRing"));
        Assert.True(cloth.position.y < 3 && cloth.position.y > 0.5f);
        Assert.Equal(8, cloth.position.x, 3);

        hero.position = Vector3.zero;
        // Three seconds away raise the cloth back to y 3 and remove the ring.
        EngineHost.Step(3);
        Assert.Equal(3, cloth.position.y, 3);
        Assert.Null(GameObject.Find("CaptureRing"));

        hero.position = flag.transform.position;
        // Returning for 3.5 s completes the capture: the enemy flag is gone and the player's flag
        // is present.
        EngineHost.Step(3.5f);
        Assert.Null(GameObject.Find("EnemyFlag"));
        Assert.NotNull(GameObject.Find("PlayerFlag"));
    }

    [Fact]
    public void TheDebugPanelAddsCoinsAndXpLoadsAStageAndDeletesTheSave()
    {
        Start();
        var data = Get<DataManager>();
        // Baseline values, so the debug buttons are checked as differences: +50 coins and +100 xp.
        int coins = Get<CurrencyManager>().Gold;
        float xp = data.PlayerData.Xp;

        EngineHost.Click("DebugAdd50Coins");
        EngineHost.Click("DebugAdd100Xp");
        Assert.Equal(coins + 50, Get<CurrencyManager>().Gold);
        Assert.Equal($"Coins {coins + 50}", Text("CoinsLabel"));
        Assert.Equal(xp + 100, data.PlayerData.Xp);

        EngineHost.Click("DebugLoadEnemyState");
        // Loading from the debug panel moves the current stage key on to EnemiesState2.
        Assert.Equal("EnemiesState2", data.CurrentEnemyStateKey.Value);
        // A number with no stage: nothing changes.
        for (int i = 0; i < 7; i++) EngineHost.Click("DebugStateNumberUp");
        EngineHost.Click("DebugLoadEnemyState");
        Assert.Equal("EnemiesState2", data.CurrentEnemyStateKey.Value);

        // Erasing the save clears HasSavedData and zeroes the coins, their label and the xp.
        EngineHost.Click("DebugDeleteSaves");
        Assert.False(data.HasSavedData);
        Assert.Equal(0, Get<CurrencyManager>().Gold);
        Assert.Equal("Coins 0", Text("CoinsLabel"));
        Assert.Equal(0, data.PlayerData.Xp);
        // The stages' reset runs before the erase; the next look-up of the player's stage restores its key.
        EngineHost.Step(1.1f);
        Assert.Equal("EnemiesState1", data.CurrentEnemyStateKey.Value);
    }

    [Fact]
    public void TheOptimisationHidesTheNonCriticalUiOnALowFrameRateAndShowsItAgain()
    {
        Start();
        var common = Get<CommonOptions>();
        // A 30 frame cap held a little over a second is expected to hide the non-critical UI; 60
        // shows it again.
        Application.targetFrameRate = 30;
        EngineHost.Step(1.1f);
        Assert.True(common.NoneCriticalUIHidden);

        Application.targetFrameRate = 60;
        EngineHost.Step(1.1f);
        Assert.False(common.NoneCriticalUIHidden);
        // −1 is Unity's default for targetFrameRate; resetting it keeps the cap from carrying into
        // later facts in the same collection.
        Application.targetFrameRate = -1;
    }

    [Fact]
    public void AStageWinAsksForAReviewOnceAfterTheCooldown()
    {
        Start();
        // A threshold of one makes the very first stage win eligible for the prompt.
        Get<StatesOptions>().ShowRateUsAfterStateNum = 1;
        Get<StatesManager>().ProcessCurrentStateWin();
        Get<TryShowRateUsSignal>().Dispatch();
        // Steps one second beyond the configured cooldown before the log is read.
        EngineHost.Step(Get<StatesOptions>().CallRateUsButtonCooldown + 1);

        // Exactly one printed line may carry the prompt text, so a second prompt would fail the
        // assertion.
        Assert.Single(log.ToString().Split('\n'), line => line.Contains("Play Review: review prompt shown"));
    }

    [Fact]
    public void TheLoadingScreenFillsUntilTheContextIsReadyThenEndsTheIntro()
    {
        // Unlike Start, the scene is loaded without the three intro seconds, so the loading screen
        // is watched from its beginning.
        EngineHost.Reset();
        HostScene.Load();
        EngineHost.Step(1.2f);
        // After 1.2 s the bar is full, yet the intro has not both finished and removed the screen;
        // one more second completes both.
        Assert.Equal(1, GameObject.Find("LoadingBar").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.False(ApplicationContextView.IsIntroFinished && GameObject.Find("LoadingScreen") == null);

        EngineHost.Step(1);
        Assert.True(ApplicationContextView.IsIntroFinished);
        Assert.Null(GameObject.Find("LoadingScreen"));
    }

    [Fact]
    public void TheStartBuildsFourBordersAroundTheContainer()
    {
        Start();

        var borders = GameObject.Find("BordersContainer").GetComponentsInChildren<BorderView>();
        Assert.Equal(4, borders.Length);
        // Angles are rounded because eulerAngles returns floats that can miss whole degrees
        // slightly; the four borders face the four quarter turns.
        Assert.Equal(new[] { 0f, 90f, 180f, 270f }, borders.Select(b => Mathf.Round(b.transform.localEulerAngles.y)));
    }

    [Fact]
    public void HapticsPlayAsAskedAndRapidRepeatsAreSkipped()
    {
        Start();
        var haptics = Get<HapticManager>();
        // Cleared first so haptics played during startup stay out of the compared list.
        MMVibrationManager.PlayedHaptics.Clear();
        haptics.PlayHaptic(HapticTypes.Selection, 100);
        // Warning, asked right after Selection, is absent from the expected list; HeavyImpact
        // after the 0.2 s step is present, so by then repeats play again.
        haptics.PlayHaptic(HapticTypes.Warning, 100);
        EngineHost.Step(0.2f);
        haptics.PlayHaptic(HapticTypes.HeavyImpact, 100);
        // A coin currency yields a Success haptic, the last entry expected.
        haptics.TryHaptic(CurrencyType.Coins);

        Assert.Equal(new[] { HapticTypes.Selection, HapticTypes.HeavyImpact, HapticTypes.Success }, MMVibrationManager.PlayedHaptics);
    }

    [Fact]
    public void TheAnimatorsAndEffectsDriveWhatTheirFieldsName()
    {
        Start();
        var body = UnityEngine.Object.FindObjectOfType<PlayerCharacterView>().GetComponentInChildren<PlayerCharacterAnimator>();
        var animator = body.GetComponent<Animator>();
        // Speed and death set while moving must show on the Animator's Speed and IsDead
        // parameters; ResetStates returns them to 0 and false.
        body.SetMovingSpeed(4);
        body.StartMoving();
        body.ProcessDeath();
        Assert.Equal(4, animator.GetFloat("Speed"));
        Assert.True(animator.GetBool("IsDead"));
        body.ResetStates();
        Assert.Equal(0, animator.GetFloat("Speed"));
        Assert.False(animator.GetBool("IsDead"));

        // The portal comes from the FX pool, the explosion straight from Resources at its prefab
        // path; after 0.5 s their scripts must have set the light, the rotation and the pitch.
        var portal = Get<FxPool>().Instantiate(Prefabs.FxPortal);
        var explosion = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(Prefabs.ExplosionFx.GetPath()));
        EngineHost.Step(0.5f);
        Assert.InRange(portal.GetComponent<Light>().intensity, 0.5f, 1.5f);
        Assert.InRange(portal.transform.eulerAngles.y, 30f, 60f);
        Assert.InRange(explosion.GetComponent<AudioSource>().pitch, 0.85f, 1.15f);
        // The pitch must lie within 0.15 of 1 and not stay at exactly 1.
        Assert.NotEqual(1f, explosion.GetComponent<AudioSource>().pitch);
    }
}
