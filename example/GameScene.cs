// The host's game part (003): the layer table, MainContextRoot with OptionsRoot and every options component, the UI
// canvas (menu, battle UI, popups), the player's state (camp, hero, tower points), the enemies' territory, and the
// prefabs of the Resources folder at the paths the code's [Description] attributes name: blank placeholders (no
// art), GameObjects with the components the code takes from them. Built as a scene file would set the fields.
// Everything lies under MainContextRoot, made first: its Awake starts the context, and the views under it are
// mediated (injected) right after Launch, before their own Awake.
using System.Collections.Generic;
using RenteVio.Internal.MetaSystems;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds the game's hierarchy in code and fills private serialized fields by name through
    /// EngineHost.SetField. Renaming a field in a component breaks the matching string here.
    /// </summary>
    public static class GameScene
    {
        /// <summary>
        /// Order matters here. The player state and both stages must exist before Canvas, WinLose
        /// and Helpers run, because those find "PlayerState", "UICanvas", "PlayerState/Camp" and
        /// "EnemiesState/AttackPoint" with Transform.Find.
        /// </summary>
        public static void Build()
        {
            // Tags & Layers: the layers the code names (Variables.Layers, LayerMask.NameToLayer/GetMask).
            EngineHost.SetLayer(8, "Enemies");
            // These layer slots are reused as raw numbers: Hero sets layer 9 and EnemyBody sets
            // layer 8. Moving a layer to another slot means changing those lines too.
            EngineHost.SetLayer(9, "CombatUnit");
            EngineHost.SetLayer(10, "UIAllowMovement");

            // Built before MainContextRoot and outside it, so it is a root object of its own.
            LoadingScreen();

            var rootObject = new GameObject("MainContextRoot");
            // Added before any child exists; every object built below is parented somewhere under
            // this transform.
            var contextRoot = rootObject.AddComponent<MainContextRoot>();
            var root = rootObject.transform;

            var camera = Child("Main Camera", root);
            // Camera.main finds the camera through this MainCamera tag.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            // The camera sits 20 up and 15 back from the origin, pitched 57 degrees down toward
            // the play area.
            camera.transform.position = new Vector3(0, 20, -15);
            camera.transform.eulerAngles = new Vector3(57, 0, 0);

            // The sounds the game plays, each a blank clip (no art) of its name.
            var audio = Child("AudioManager", root).AddComponent<Bralavio.AudioManager>();
            // The clip list starts with the UI button click name and then adds one blank clip per
            // name of the Sounds enum, so adding an enum member adds a clip.
            var clips = new List<AudioClip> { new AudioClip { name = Bralavio.AudioConstants.UI.BUTTON_CLICK } };
            foreach (var sound in System.Enum.GetNames(typeof(Sounds))) clips.Add(new AudioClip { name = sound });
            // The effects source is an AudioSource on the manager's own object.
            EngineHost.SetField(audio, "sfxSource", audio.gameObject.AddComponent<AudioSource>());
            EngineHost.SetField(audio, "sfxClips", clips);

            // Empty containers at the root. The options below point to them as parents for
            // bullets, pooled coins, effects, currencies and pooled enemies.
            var bullets = Child("Bullets", root).transform;
            var coins = Child("Coins", root).transform;
            var fx = Child("Fx", root).transform;
            var currencies = Child("Currencies", root).transform;
            var enemiesPool = Child("EnemiesPool", root).transform;

            var initializer = Child("GameInitializer", root).AddComponent<GameInitializer>();
            // The one tag listed is the same string set as the PlayerState object's tag below.
            EngineHost.SetField(initializer, "tags", new List<string> { "PlayerState" });

            // The player's state: the camp, the hero and two tower points.
            var playerStateObject = Child("PlayerState", root);
            playerStateObject.tag = "PlayerState";
            // The PlayerStateView, camp, hero and tower points all live on or under this object.
            // WinLose and Helpers later find it by the name "PlayerState".
            var playerState = playerStateObject.AddComponent<PlayerStateView>();
            var camp = Camp(playerStateObject.transform);
            var hero = Hero(playerStateObject.transform);
            // The two tower points sit 4 to the left and right of the PlayerState origin and 2
            // forward.
            var towerPoints = new List<GameObject>
            {
                TowerPoint("TowerPoint1", playerStateObject.transform, new Vector3(-4, 0, 2)),
                TowerPoint("TowerPoint2", playerStateObject.transform, new Vector3(4, 0, 2)),
            };
            EngineHost.SetField(playerState, "id", "PlayerState");
            EngineHost.SetField(playerState, "towerPoints", towerPoints);
            // An empty list: nothing extra is shown on a win here.
            EngineHost.SetField(playerState, "winShowingObjects", new List<GameObject>());
            // Each stage gets this same tower point type in EnemiesState. RegisterPrefabs
            // registers its prefab with TowerPointFields.
            EngineHost.SetField(playerState, "campTowerPointType", Prefabs.CampTowerPoint_Default);

            var gameController = Child("GameController", root);
            // GameController's player is the hero view built just above; Movement sits on the same
            // object.
            EngineHost.SetField(gameController.AddComponent<GameController>(), "player", hero);
            gameController.AddComponent<Movement>();

            // The enemies' territories: the first stage, and the stage after it, which a win moves on to.
            var enemiesState = EnemiesState(root, 1, new Vector3(0, 0, 30));
            // The second stage lies 20 to the side of the first. Its object names carry the number
            // 2, while the first stage's names stay plain.
            var nextState = EnemiesState(root, 2, new Vector3(20, 0, 30));

            // Options.
            var optionsObject = Child("OptionsRoot", root);
            // All six options components share this object. The options root reaches them only
            // through the list set near the end of Build.
            var optionsRoot = optionsObject.AddComponent<OptionsRoot>();

            var common = optionsObject.AddComponent<CommonOptions>();
            common.CurrenciesContainer = currencies;
            common.BulletsContainer = bullets;
            common.CoinsPoolContainer = coins;
            common.FxPoolContainer = fx;
            // Two skin colour stages, white then red.
            common.SkinsColorStages = new List<Color> { Color.white, Color.red };
            // Coins are pulled after a delay between 0.1 and 0.3.
            common.CoinDistribution = new CoinDistribution { MinMaxPullingCoinDelay = new Vector2(0.1f, 0.3f) };
            common.CoinCollectFxName = "Prefabs/Fx/EarnCoinFx";
            // Set by name, unlike the public common fields around it; it holds the hero view.
            EngineHost.SetField(common, "PlayerView", hero);
            common.DragDistance = 5;
            common.DragDistanceDuration = 0.3f;
            // One camp level data set, whose enemy colour is red.
            common.CampLevelDataSets = new List<PrefabsManager.CampLevelDataSet> { new PrefabsManager.CampLevelDataSet { EnemyColor = Color.red } };
            // A currency container's kind is the first letter of its name (CurrencyContainer: C).
            common.CurrencyContainerElements = new List<CurrencyContainerElement> { new CurrencyContainerElement { Key = "C", Type = CurrencyType.Coins } };
            // The knockback ray starts at half its height: above an enemy's body.
            common.CastDebug = Child("CastDebug", root).AddComponent<SpriteRenderer>();
            // Only the vertical scale changes, to 4; the sprite stays at the root origin.
            common.CastDebug.transform.localScale = new Vector3(1, 4, 1);
            common.CameraOptions = new CameraOptions { DefaultCameraPosition = Vector3.zero };
            common.CameraGroundTarget = Child("CameraGroundTarget", root).transform;
            common.TowerFallingHeight = 5;
            // The player starts with one life.
            common.Starting = new StartingOptions { Lives = 1 };
            EngineHost.SetField(common, "BulletBaseScale", Vector3.one);

            var enemy = optionsObject.AddComponent<EnemyOptions>();
            enemy.SpawnScalingTime = 0.3f;
            enemy.CurrencyPositionY = 0.5f;
            enemy.LookAtTime = 0.2f;
            enemy.SpawnRate = 1;
            enemy.BurningDamage = 5;
            enemy.BurningDelay = 0.5f;
            enemy.AttackedHelpingRadius = 10;
            // Enemies react physically and are knocked back by a distance of 1.
            enemy.EnemyProperties = new EnemyProperties { Physic = true, Knockback = true, KnockbackDistance = 1 };
            // The death sequence waits 1, reacts to physics for 0.5, then hides over 0.5 while
            // moving 1 in height.
            enemy.DeathDelay = 1;
            enemy.DeathPhysicsReactingTime = 0.5f;
            enemy.DeathHidingTime = 0.5f;
            enemy.DeathHidingHeight = 1;
            // Pooled enemies go under the EnemiesPool container made at the top of Build.
            enemy.EnemiesPool = enemiesPool;
            // The pooled enemy prefab's PoolEntity, built with the same body and fields as the
            // enemies placed in the stages.
            enemy.Prefab = EnemyPrefab();

            var player = optionsObject.AddComponent<PlayerOptions>();
            // Three levels. Their NextLevelCost values are 100, 200 and 400, and their NextLevelXp
            // values are 50, 150 and 400. Their HP, Speed and Recovery stats are 100/5/1,
            // 150/6/1.5 and 200/7/2. The count matches PlayerMaxLevel 3 below.
            player.PlayerLevelInfos = new List<PlayerLevelInfo>
            {
                PlayerLevel(100, 50, 100, 5, 1),
                PlayerLevel(200, 150, 150, 6, 1.5f),
                PlayerLevel(400, 400, 200, 7, 2),
            };
            // The camp's upgrade bonuses by stage (the popup's panels), on top of the camp's base stats; HitPoints
            // follows HpCampUpgradeStatsInfo (100, 150, 200).
            player.CampStatsUpgradingStages = new List<CampStatsUpgradingStages>
            {
                new CampStatsUpgradingStages { Type = CampStatsType.HitPoints, Values = new List<float> { 0, 50, 100 }, Costs = new List<int> { 30, 60 } },
                new CampStatsUpgradingStages { Type = CampStatsType.Damage, Values = new List<float> { 0, 5, 10 }, Costs = new List<int> { 20, 40 } },
            };
            // One weapon, the DefaultCannon asset made by Weapon.
            player.Weapons = new List<WeaponInfo> { Weapon() };
            player.CoinHpReairValue = 5;
            // Camp repair starts from an additive 0 and steps by 1.
            player.MoneyCampRepairStatsInfo = new RepairStatsInfo { ValueAdditive = 0, ValueIncrement = 1 };
            player.DamageHitRadius = 1;
            player.EnemyAttackRadius = 2;
            player.EnemyFollowRadius = 8;
            player.AttackRangeRadiusRatio = 1;
            player.AccelerationSpeed = 0.3f;
            player.DirectionChangingSpeed = 10;
            player.AimingSpeed = 10;
            player.DefaultGoldAmount = 100;
            player.MinMaxPayCoinStep = new Vector2Int(1, 5);
            player.PayCoinSpeed = 10;
            player.PayCoinDelay = 0.1f;
            player.DeathDelay = 2;
            // Both the currency spawn point and the coins target point are the hero's own
            // transform.
            player.InitCurrencyPoint = hero.transform;
            player.CoinsTargetPoint = hero.transform;
            // The respawn point is a child of PlayerState at its origin.
            player.RespawnPoint = Child("RespawnPoint", playerStateObject.transform).transform;
            // The three camp upgrade infos share multiplier 0.5 and max level 5. They differ only
            // in StatId (0, 1, 2) and MinValue (100, 10, 1).
            player.HpCampUpgradeStatsInfo = new UpgradeStatsInfo { StatId = 0, MinValue = 100, StatValueMultiplier = 0.5f, MaxLevel = 5 };
            player.DmgCampUpgradeStatsInfo = new UpgradeStatsInfo { StatId = 1, MinValue = 10, StatValueMultiplier = 0.5f, MaxLevel = 5 };
            player.CampPayStreakUpgradeStatsInfo = new UpgradeStatsInfo { StatId = 2, MinValue = 1, StatValueMultiplier = 0.5f, MaxLevel = 5 };
            // Depends on Hero having made a child named "Head"; renaming that child makes Find
            // return null here.
            player.PlayerHead = hero.transform.Find("Head");
            player.Transform = hero.transform;
            player.AttackRangeLevel = 1;
            player.PlayerMaxLevel = 3;
            // Hero shooting uses 10 damage per shot, 0.2 between shots, range 10 and bullet speed
            // 20. The hero's AttackRange sphere also has radius 10.
            player.damagePerShoot = 10;
            player.shootDelayPerShoot = 0.2f;
            player.attackRange = 10;
            player.bulletSpeed = 20;

            var remote = optionsObject.AddComponent<RemoteConfigOptions>();
            // The remote config defaults are private fields, so each is set by name.
            EngineHost.SetField(remote, "interGlobalDelayTime", 30);
            EngineHost.SetField(remote, "interAfterRewardedDelayTime", 30);
            EngineHost.SetField(remote, "interOnSessionStartDelayTime", 60);
            EngineHost.SetField(remote, "rewardedButtonCoinsAmount", 50);
            EngineHost.SetField(remote, "timeBetweenRewarded", 30000);
            EngineHost.SetField(remote, "playerDeathEnablingStateNum", 2);
            // An empty level config list.
            EngineHost.SetField(remote, "levelConfig", new List<LevelConfig>());
            EngineHost.SetField(remote, "starterPackShowingStateNum", 1);
            EngineHost.SetField(remote, "starterPackShowingSeconds", 300);
            EngineHost.SetField(remote, "starterPackCurrencyAmount", 500);
            // The product id and the subscription data come from MetaScene, so both scenes refer
            // to the same store entries.
            EngineHost.SetField(remote, "starterPackProductId", MetaScene.StarterPackId);
            EngineHost.SetField(remote, "subscriptionData", MetaScene.Subscription);
            EngineHost.SetField(remote, "showIntersPopupSubsLV1", true);
            EngineHost.SetField(remote, "enableIntersOnStateWinNoThanks", true);

            var states = optionsObject.AddComponent<StatesOptions>();
            // The player state view built above.
            states.PlayerState = playerState;
            states.PropsContainer = Child("Props", root).transform;
            // The stage views are listed in build order, the first stage first.
            states.EnemyStates = new List<EnemiesStateView> { enemiesState, nextState };
            states.ShowRateUsAfterStateNum = 1;
            states.CallRateUsButtonCooldown = 60;
            states.TowerPointShowingTime = 0.3f;
            states.TowerPointShowingDelay = 0.1f;
            // An empty list, so no materials are replaced on win or lose.
            states.MaterialReplacingInfos = new List<WinLoseMaterialInfo>();

            var optimization = optionsObject.AddComponent<OptimizationOptions>();
            // Both kinds of stage are enabled within 100, and up to two stages are always enabled.
            optimization.EnemyStatesEnablingDistance = 100;
            optimization.WinStatesEnablingDistance = 100;
            optimization.AlwaysEnableMaxStatesCount = 2;

            // The six options components in one list; OptionsRoot reaches them only through it.
            EngineHost.SetField(optionsRoot, "options", new List<BaseOptions> { common, enemy, player, remote, states, optimization });
            // The context root gets the options root by name.
            EngineHost.SetField(contextRoot, "optionsRoot", optionsRoot);

            // Canvas must run before WinLose, which looks up UICanvas and PlayScreen under it.
            // Helpers runs after both stages exist because of its Find paths.
            Canvas(root);
            WinLose(root, common, player);
            Helpers(root, enemiesState);
            // The Resources prefabs are registered last, after every scene object.
            RegisterPrefabs();
        }

        /// <summary>The tutorial arrow, the off-screen enemy indicator, and the debug
        /// console's actions as SRDebugger's options panel lists them: a button per action, steppers for its number.</summary>
        static void Helpers(Transform root, EnemiesStateView state)
        {
            // The first stage's flag, read back from the view after EnemiesState set its "flag"
            // field.
            var flag = state.Flag;
            var arrow = Child("TutorialArrow", root).AddComponent<TutorialArrowView>();
            // The targets come in this order: the camp, the first tower point and the first
            // stage's attack point. Then come the first EnemyView under the stage, inactive ones
            // included, and the flag. Every Find path depends on names given in Build.
            EngineHost.SetField(arrow, "targetTransforms", new List<Transform>
            {
                root.Find("PlayerState/Camp"), root.Find("PlayerState/TowerPoint1"), root.Find("EnemiesState/AttackPoint"),
                state.GetComponentInChildren<EnemyView>(true).transform, flag.transform,
            });
            EngineHost.SetField(arrow, "scalingTime", 0.2f);
            EngineHost.SetField(arrow, "hidingDistance", -2f);

            var indicatorObject = Child("EnemyIndicator", root);
            // The indicator view and the OffScreenIndicator share one object.
            EngineHost.SetField(indicatorObject.AddComponent<EnemyIndicatorView>(), "indicator", indicatorObject.AddComponent<Greyman.OffScreenIndicator>());

            var debugger = Child("Debugger", root).AddComponent<Debugger>();
            // Starts at 2, matching the label text "State number 2" made just below.
            debugger.LoadedStateNumber = 2;
            var panel = Child("DebugPanel", root).transform;
            var number = Text("DebugStateNumber", panel, "State number 2");
            // One local function serves both buttons. It changes the debugger's number and
            // rewrites the label together, so the two stay in step; pressing Up from 2 sets 3 and
            // shows "State number 3".
            void Step(int by)
            {
                debugger.LoadedStateNumber += by;
                number.text = "State number " + debugger.LoadedStateNumber;
            }
            DebugButton("DebugStateNumberUp", panel, () => Step(1));
            DebugButton("DebugStateNumberDown", panel, () => Step(-1));
            // Method groups bound to this debugger instance while Build runs.
            DebugButton("DebugLoadEnemyState", panel, debugger.LoadEnemyState);
            DebugButton("DebugWinLevel", panel, debugger.WinLevel);
            DebugButton("DebugLoseLevel", panel, debugger.LoseLevel);
            DebugButton("DebugAdd50Coins", panel, debugger.Add50Coins);
            DebugButton("DebugAdd100Xp", panel, debugger.Add100Xp);
            DebugButton("DebugDeleteSaves", panel, debugger.DeleteSaves);
        }

        static void DebugButton(string name, Transform parent, UnityEngine.Events.UnityAction action)
        {
            // A bare Button with no label text, its action added as a runtime listener.
            Child(name, parent).AddComponent<Button>().onClick.AddListener(action);
        }

        /// <summary>The loading screen, made before MainContextRoot so it hears the context get ready: its bar fills for a
        /// second, and once the loading time is out too it ends the intro (attacks wait for it) and goes.</summary>
        static void LoadingScreen()
        {
            var screen = new GameObject("LoadingScreen");
            screen.AddComponent<FPSController>();
            // The bar is a child of the loading screen, with a Slider on the same object.
            var bar = Child("LoadingBar", screen.transform).AddComponent<ProgressBar>();
            var slider = bar.gameObject.AddComponent<Slider>();
            // The slider's range ends at 1; minValue keeps the Slider's default of 0.
            slider.maxValue = 1;
            EngineHost.SetField(bar, "slider", slider);
            // SceneLoader sits on the screen object beside FPSController and holds the progress
            // bar.
            EngineHost.SetField(screen.AddComponent<SceneLoader>(), "loadingBar", bar);
        }

        /// <summary>The UI canvas: the menu, the battle UI (hidden until a level starts) and the popups (hidden).</summary>
        static void Canvas(Transform root)
        {
            var canvasObject = Child("UICanvas", root);
            // The canvas view receives the menu and play screens once both are built.
            var canvas = canvasObject.AddComponent<UICanvasView>();

            var menu = Child("MenuScreen", canvasObject.transform);
            menu.AddComponent<MenuScreenView>();
            ButtonView<PlayButtonView>("PlayButton", menu.transform, "Play");
            CurrencyLabel("CoinsLabel", menu.transform);
            // An empty text that LevelNumberText fills using the format "Level {0}", so level 3
            // reads "Level 3".
            var level = Text("LevelNumber", menu.transform, "");
            EngineHost.SetField(level.gameObject.AddComponent<LevelNumberText>(), "textFormat", "Level {0}");
            // LevelNumberText's numberText is the text on its own object, read back with
            // GetComponent.
            EngineHost.SetField(level.GetComponent<LevelNumberText>(), "numberText", level);
            var xp = Text("XpLabel", menu.transform, "");
            var xpView = xp.gameObject.AddComponent<XpTextView>();
            EngineHost.SetField(xpView, "xpText", xp);
            EngineHost.SetField(xpView, "textFormat", "XP {0}");
            // The upgrade button's unlocked icon is an Image child of the button itself.
            var upgrade = ButtonView<UpgradePlayerButtonView>("UpgradePlayerButton", menu.transform, "Upgrade");
            var unlocked = Child("UpgradeUnlockedIcon", upgrade.transform);
            unlocked.AddComponent<Image>();
            EngineHost.SetField(upgrade, "upgradeUnlockedIcon", unlocked);
            var rewarded = ButtonView<RewardedCoinsButtonView>("RewardedCoinsButton", menu.transform, "Free coins");
            // The amount text lives under the rewarded coins button.
            EngineHost.SetField(rewarded, "amountText", Text("RewardedCoinsAmount", rewarded.transform, ""));

            var play = Child("PlayScreen", canvasObject.transform);
            // The battle UI starts hidden.
            play.SetActive(false);
            ButtonView<PauseButtonView>("PauseButton", play.transform, "Pause");
            CurrencyLabel("BattleCoinsLabel", play.transform);
            // A second XpTextView, with the same "XP {0}" format, for the play screen.
            var battleXp = Text("BattleXpLabel", play.transform, "");
            var battleXpView = battleXp.gameObject.AddComponent<XpTextView>();
            EngineHost.SetField(battleXpView, "xpText", battleXp);
            EngineHost.SetField(battleXpView, "textFormat", "XP {0}");
            WavesProgressBar(play.transform);

            EngineHost.SetField(canvas, "menuScreen", menu);
            EngineHost.SetField(canvas, "playScreen", play);

            // Pause popup.
            var pause = Child("PausePopup", canvasObject.transform);
            var pauseView = pause.AddComponent<PausePopupView>();
            // popupBody is a CanvasGroup on the popup's own object, the same pattern most other
            // popups follow.
            EngineHost.SetField(pauseView, "popupBody", pause.AddComponent<CanvasGroup>());
            var continueButton = Child("ContinueButton", pause.transform).AddComponent<Button>();
            Text("ContinueLabel", continueButton.transform, "Continue");
            EngineHost.SetField(pauseView, "continueButton", continueButton);
            EngineHost.SetField(pauseView, "fadingTime", 0.3f);
            // Deactivated only after its fields are set.
            pause.SetActive(false);

            TowerUpgradePopup(canvasObject.transform);
            PlayerUpgradePopup(canvasObject.transform);
            CampUpgradePopup(canvasObject.transform);
            SubscriptionPopup(canvasObject.transform);
            StarterPackPopup(canvasObject.transform);
        }

        /// <summary>The tower's upgrade and sell popup (hidden): the prices, the level and close, upgrade and sell buttons.</summary>
        static void TowerUpgradePopup(Transform parent)
        {
            var popup = Child("TowerUpgradePopup", parent);
            var view = popup.AddComponent<TowerUpgradePopupView>();
            EngineHost.SetField(view, "popupBody", popup.AddComponent<CanvasGroup>());
            // Each tuple gives the view's field, the button object's name and its label. For
            // example, ("sellButton", "SellTower", "Sell") yields object SellTower with a child
            // SellTowerLabel reading "Sell", stored in sellButton.
            foreach (var (field, name, label) in new[] { ("closeButton", "CloseTowerPopup", "Close"), ("upgradeButton", "UpgradeTower", "Upgrade"), ("sellButton", "SellTower", "Sell") })
            {
                var button = Child(name, popup.transform).AddComponent<Button>();
                Text(name + "Label", button.transform, label);
                EngineHost.SetField(view, field, button);
            }
            EngineHost.SetField(view, "upgradeCostText", Text("TowerUpgradeCost", popup.transform, ""));
            EngineHost.SetField(view, "sellCostText", Text("TowerSellPrice", popup.transform, ""));
            EngineHost.SetField(view, "currentLevelText", Text("TowerLevel", popup.transform, ""));
            // Deactivated after all its fields are set.
            popup.SetActive(false);
        }

        /// <summary>The hero's upgrade popup (hidden): the next level's cost, the event, the gold and the upgrade button.</summary>
        static void PlayerUpgradePopup(Transform parent)
        {
            var popup = Child("PlayerUpgradePopup", parent);
            var view = popup.AddComponent<PlayerUpgradePopupView>();
            EngineHost.SetField(view, "popupBody", popup.AddComponent<CanvasGroup>());
            // The only button on this popup; its label reads "Upgrade (ad)".
            var button = Child("UpgradeHero", popup.transform).AddComponent<Button>();
            Text("UpgradeHeroLabel", button.transform, "Upgrade (ad)");
            EngineHost.SetField(view, "upgradeButton", button);
            EngineHost.SetField(view, "upgradeCostText", Text("HeroUpgradeCost", popup.transform, ""));
            EngineHost.SetField(view, "currentEventText", Text("HeroUpgradeEvent", popup.transform, ""));
            EngineHost.SetField(view, "currentGoldText", Text("HeroUpgradeGold", popup.transform, ""));
            EngineHost.SetField(view, "selectedWeaponText", Text("HeroUpgradeWeapon", popup.transform, ""));
            EngineHost.SetField(view, "fadingTime", 0.3f);
            popup.SetActive(false);
        }

        /// <summary>The camp's upgrade popup (hidden): a panel per camp stat (stage, value now and next, upgrade button) and close.</summary>
        static void CampUpgradePopup(Transform parent)
        {
            var popup = Child("CampUpgradePopup", parent);
            var view = popup.AddComponent<CampUpgradePopupView>();
            EngineHost.SetField(view, "popupBody", popup.AddComponent<CanvasGroup>());
            var panels = new List<CampUpgradeStatsPanel>();
            // One panel per camp stat. Object names come from the enum's ToString, so
            // CampStatsType.Damage gives CampDamagePanel, UpgradeCampDamage and CampDamageLevel.
            foreach (var type in new[] { CampStatsType.HitPoints, CampStatsType.Damage })
            {
                var panel = Child("Camp" + type + "Panel", popup.transform).AddComponent<CampUpgradeStatsPanel>();
                var button = Child("UpgradeCamp" + type, panel.transform).AddComponent<Button>();
                Text("UpgradeCamp" + type + "Label", button.transform, "Upgrade " + type);
                EngineHost.SetField(panel, "uiButton", button);
                EngineHost.SetField(panel, "levelText", Text("Camp" + type + "Level", panel.transform, ""));
                EngineHost.SetField(panel, "currentValueText", Text("Camp" + type + "Now", panel.transform, ""));
                EngineHost.SetField(panel, "nextValueText", Text("Camp" + type + "Next", panel.transform, ""));
                EngineHost.SetField(panel, "levelFormat", "Level {0}");
                // The type field ties each panel to its stat.
                EngineHost.SetField(panel, "type", type);
                panels.Add(panel);
            }
            // The panels are listed in HitPoints, Damage order.
            EngineHost.SetField(view, "statsPanels", panels);
            var close = Child("CloseCampPopup", popup.transform).AddComponent<Button>();
            Text("CloseCampPopupLabel", close.transform, "Close");
            EngineHost.SetField(view, "closeButton", close);
            EngineHost.SetField(view, "fadingTime", 0.3f);
            popup.SetActive(false);
        }

        /// <summary>The subscription offer: the store's subscription screen (its period buttons, a close button) in a popup.</summary>
        static void SubscriptionPopup(Transform parent)
        {
            var popup = Child("SubscriptionPopup", parent);
            var view = popup.AddComponent<SubscriptionPopupView>();
            var screenObject = Child("GameSubscriptionScreen", popup.transform);
            var screen = screenObject.AddComponent<SubscriptionScreen>();
            // The same subscription data that RemoteConfigOptions receives.
            EngineHost.SetField(screen, "subscriptionData", MetaScene.Subscription);
            var buttons = new List<SubscriptionButton>();
            foreach (var period in new[] { "Weekly", "Monthly", "Annual" })
            {
                var buttonObject = Child("Popup" + period + "Subscription", screenObject.transform);
                var button = buttonObject.AddComponent<SubscriptionButton>();
                EngineHost.SetField(button, "button", buttonObject.AddComponent<Button>());
                // Each period's label text keeps a format slot, for example "Weekly {0}".
                EngineHost.SetField(button, "text", Text("Popup" + period + "Label", buttonObject.transform, period + " {0}"));
                buttons.Add(button);
            }
            // The screen stores its buttons as an array.
            EngineHost.SetField(screen, "buttons", buttons.ToArray());
            var close = Child("CloseSubscriptionPopup", screenObject.transform).AddComponent<Button>();
            // Close calls screen.Close as a runtime listener; the popup view is also given this
            // same button.
            close.onClick.AddListener(screen.Close);
            EngineHost.SetField(view, "subscriptionScreen", screen);
            // Here popupBody is the CanvasGroup on the screen child, not on the popup object.
            EngineHost.SetField(view, "popupBody", screenObject.AddComponent<CanvasGroup>());
            EngineHost.SetField(view, "closeButton", close);
        }

        /// <summary>The starter pack offer (hidden): its countdown, the store's purchase button for the pack, a close button.</summary>
        static void StarterPackPopup(Transform parent)
        {
            var popup = Child("StarterPackPopup", parent);
            var view = popup.AddComponent<StarterPackPopupView>();
            var timer = Text("StarterPackTimer", popup.transform, "");
            // TimerText sits on the timer's own object and points back at that text. The view's
            // timer field reads it again with GetComponent.
            EngineHost.SetField(timer.gameObject.AddComponent<TimerText>(), "timerText", timer);
            var card = Child("StarterPackCard", popup.transform);
            // The product card carries the starter pack data from MetaScene.
            EngineHost.SetField(card.AddComponent<UIProductBase<StoreProductData>>(), "productData", MetaScene.StarterPack);
            var buy = Child("BuyStarterPack", card.transform);
            buy.AddComponent<Button>();
            // The purchase button component sits on BuyStarterPack with a Button. Its name and
            // price texts lie under the StarterPackNotPurchased child.
            var purchase = buy.AddComponent<UIStorePurchaseButton>();
            var notPurchased = Child("StarterPackNotPurchased", buy.transform);
            EngineHost.SetField(purchase, "notPurchasedState", notPurchased);
            EngineHost.SetField(purchase, "productName", Text("StarterPackName", notPurchased.transform, ""));
            EngineHost.SetField(purchase, "priceText", Text("StarterPackPrice", notPurchased.transform, ""));
            var close = Child("CloseStarterPack", popup.transform).AddComponent<Button>();
            Text("CloseStarterPackLabel", close.transform, "Close");
            EngineHost.SetField(view, "popupBody", popup.AddComponent<CanvasGroup>());
            EngineHost.SetField(view, "closeButton", close);
            EngineHost.SetField(view, "timer", timer.GetComponent<TimerText>());
            EngineHost.SetField(view, "fadingTime", 0.3f);
            popup.SetActive(false);
        }

        /// <summary>
        /// Winning and losing a stage: the player's tower and the captured flag the effects move, where a revive puts the
        /// camp back, the two effects, and under the canvas the win popup carrying the win screen, the lose popup, and
        /// the lose screen its "No thanks" shows and its "Next" hides.
        /// </summary>
        static void WinLose(Transform root, CommonOptions common, PlayerOptions player)
        {
            // The ad network may have no ad to show (HOST_NO_ADS=1): every ad the game asks for then fails.
            if (System.Environment.GetEnvironmentVariable("HOST_NO_ADS") == "1")
                RenteVio.HomaBelly.HomaBelly.Instance.AdsAvailable = false;

            // Requires the PlayerState object built earlier in Build, found by name.
            var towerObject = Child("PlaceableTower", root.Find("PlayerState"));
            var tower = towerObject.AddComponent<PlaceableTower>();
            tower.DamageAnimator = towerObject.AddComponent<Animator>();
            tower.CampSpringAnimator = Child("TowerSpring", towerObject.transform).AddComponent<Animator>();
            // The same tower is also published through CommonOptions.
            common.PlaceableTower = tower;
            common.CapturedFlag = Child("CapturedFlag", root);
            // Writes into the CampTowerPrefab value CommonOptions already holds. The camp prefab
            // is a blank object with only a MeshRenderer.
            common.CampTowerPrefab.camp = EngineHost.Prefab("CampTower", p => p.AddComponent<MeshRenderer>());
            // The nested collection initializer calls Add on the towerMaterials list the new
            // faction already holds; it does not assign a new list. The result is one red
            // material.
            common.EnemyFactionOptions = new List<EnemyFaction> { new EnemyFaction { towerMaterials = { new Material { color = Color.red } } } };

            // Adds to the existing Winner list a Classic entry at (0, 0, -5), the same local
            // position as the camp under PlayerState.
            player.SimulationData.Winner.Add(new SimulationWinner { MatchType = "Classic", Position = new Vector3(0, 0, -5) });

            var winEffect = Child("StateWinEffect", root).AddComponent<StateWinEffectView>();
            // The win effect's timings, each set by name.
            EngineHost.SetField(winEffect, "startDelay", 0.2f);
            EngineHost.SetField(winEffect, "stateMovingHeightY", 2f);
            EngineHost.SetField(winEffect, "stateColoringTime", 0.5f);
            EngineHost.SetField(winEffect, "flagMovingTime", 0.5f);
            EngineHost.SetField(winEffect, "cameraMovingDelay", 0.2f);
            EngineHost.SetField(winEffect, "showingAnimationTime", 0.4f);
            EngineHost.SetField(winEffect, "hidingAnimationTime", 0.4f);
            EngineHost.SetField(winEffect, "campScalingTime", 0.3f);
            var loseEffect = Child("StateLoseEffect", root).AddComponent<StateLoseEffectView>();
            EngineHost.SetField(loseEffect, "cameraMovingDelay", 0.2f);
            // The lose screen appears 1 after the lose effect begins.
            EngineHost.SetField(loseEffect, "loseScreenShowingDelay", 1f);

            var canvas = root.Find("UICanvas");
            // PlayScreen is the only object in the list both result screens hide on enable.
            var battleUi = new[] { canvas.Find("PlayScreen").gameObject };

            var win = Child("StateWinPopup", canvas);
            var winView = win.AddComponent<StateWinPopupView>();
            // Two stage marks, one for each stage built in Build.
            var marks = new Image[] { Child("StageMark1", win.transform).AddComponent<Image>(), Child("StageMark2", win.transform).AddComponent<Image>() };
            EngineHost.SetField(winView, "statesImages", marks);
            EngineHost.SetField(winView, "winStateColor", Color.green);
            EngineHost.SetField(winView, "intermediateColor", Color.gray);
            EngineHost.SetField(winView, "fadingTime", 0.3f);
            EngineHost.SetField(winView, "popupBody", win.AddComponent<CanvasGroup>());
            EngineHost.SetField(winView, "rewardAmountText", Text("WinReward", win.transform, ""));
            var noThanks = Child("WinNoThanks", win.transform);
            EngineHost.SetField(winView, "noThanksGroup", noThanks.AddComponent<CanvasGroup>());
            EngineHost.SetField(winView, "noThanksButton", LabeledButton("WinNoThanksButton", noThanks.transform, "No thanks"));
            // The reward button reads "Get x2", and the ad reward amount text lies under it.
            var reward = LabeledButton("WinRewardButton", win.transform, "Get x2");
            EngineHost.SetField(winView, "rewardButton", reward);
            EngineHost.SetField(winView, "adRewardAmountText", Text("WinAdReward", reward.transform, ""));
            // WinScreen shares the popup object. Screen puts the coins text and the next button
            // under the popup and the FadeInClip on it, so each showing of the popup restarts the
            // clip.
            var winScreen = win.AddComponent<UI.Win.WinScreen>();
            Screen(winScreen, win.transform, "Win", battleUi, winScreen.OnFadeInComplete);
            // Deactivated after Screen: FadeInClip's OnEnable already ran when it was added to
            // this active object, and deactivating the object stops that first wait.
            win.SetActive(false);

            var lose = Child("StateLosePopup", canvas);
            var loseView = lose.AddComponent<StateLosePopupView>();
            EngineHost.SetField(loseView, "popupBody", lose.AddComponent<CanvasGroup>());
            EngineHost.SetField(loseView, "reviveButton", LabeledButton("ReviveButton", lose.transform, "Revive"));
            var giveUp = Child("LoseNoThanks", lose.transform);
            EngineHost.SetField(loseView, "noThanksGroup", giveUp.AddComponent<CanvasGroup>());
            var giveUpButton = LabeledButton("LoseNoThanksButton", giveUp.transform, "No thanks");
            EngineHost.SetField(loseView, "noThanksButton", giveUpButton);
            EngineHost.SetField(loseView, "fadingTime", 0.3f);
            // The lose popup's No thanks group is delayed 1.
            EngineHost.SetField(loseView, "noThanksDelay", 1f);
            lose.SetActive(false);

            // Giving up shows the lose screen.
            var loseScreen = Child("LoseScreen", canvas);
            var loseOverlay = loseScreen.AddComponent<UI.Lose.LoseScreen>();
            Screen(loseOverlay, loseScreen.transform, "Lose", battleUi, loseOverlay.OnFadeInComplete);
            loseScreen.SetActive(false);
            // A runtime listener on the lose popup's No thanks button.
            giveUpButton.onClick.AddListener(() => loseScreen.SetActive(true));
            // Screen named this button "Lose" + "NextButton", the name looked up here; renaming
            // either side breaks this Find.
            loseScreen.transform.Find("LoseNextButton").GetComponent<Button>().onClick.AddListener(() => loseScreen.SetActive(false));
        }

        /// <summary>A win or lose screen: its coin amount text and its next button (a RestartButton), hidden until shown;
        /// its fade-in clip's end event calls onFadeInComplete (the next button appears).</summary>
        static void Screen(MonoBehaviour screen, Transform parent, string prefix, GameObject[] battleUi, UnityEngine.Events.UnityAction onFadeInComplete)
        {
            // The coins text and the next button are created under the given parent.
            var coins = Text(prefix + "Coins", parent, "");
            var next = LabeledButton(prefix + "NextButton", parent, "Next");
            // RestartButton sits on the next button's own object and holds that Button.
            EngineHost.SetField(next.gameObject.AddComponent<RestartButton>(), "button", next);
            // The next button starts hidden.
            next.gameObject.SetActive(false);
            EngineHost.SetField(screen, "hideUiOnEnable", battleUi);
            EngineHost.SetField(screen, "coinAmountText", coins);
            EngineHost.SetField(screen, "nextButton", next.gameObject);
            // FadeInClip goes on the parent object, and its onEnd calls the given callback, such
            // as WinScreen.OnFadeInComplete.
            parent.gameObject.AddComponent<FadeInClip>().onEnd.AddListener(onFadeInComplete);
        }

        /// <summary>
        /// The label child is named name + "Label", so "ReviveButton" gets "ReviveButtonLabel".
        /// </summary>
        static Button LabeledButton(string name, Transform parent, string label)
        {
            var button = Child(name, parent).AddComponent<Button>();
            Text(name + "Label", button.transform, label);
            return button;
        }

        static void WavesProgressBar(Transform parent)
        {
            var barObject = Child("WavesProgressBar", parent);
            var bar = barObject.AddComponent<WavesProgressBarView>();
            // Created with a RectTransform, and SetParent with false keeps its local layout
            // values.
            var progress = new GameObject("WavesProgress", typeof(RectTransform));
            progress.transform.SetParent(barObject.transform, false);
            EngineHost.SetField(bar, "progressBar", progress.AddComponent<Slider>());
            var pointsContainer = new GameObject("StagePoints", typeof(RectTransform));
            pointsContainer.transform.SetParent(barObject.transform);
            // The cast succeeds only because the object was created with a RectTransform; a plain
            // Transform would throw InvalidCastException.
            EngineHost.SetField(bar, "pointsContainer", (RectTransform)pointsContainer.transform);
            // The stage point prefab is the Slider of a blank prefab named "StagePoint".
            EngineHost.SetField(bar, "stagePointPrefab", EngineHost.Prefab("StagePoint", p => p.AddComponent<Slider>()).GetComponent<Slider>());
            EngineHost.SetField(bar, "stateNameText", Text("StateName", barObject.transform, ""));
            EngineHost.SetField(bar, "waveNumberText", Text("WaveNumber", barObject.transform, ""));
            EngineHost.SetField(bar, "flagSlider", Child("FlagSlider", barObject.transform).AddComponent<Slider>());
            EngineHost.SetField(bar, "scalingTime", 0.2f);
            EngineHost.SetField(bar, "scalingValue", 1.2f);
            EngineHost.SetField(bar, "spawnScalingValue", 1.1f);
            EngineHost.SetField(bar, "spawnScalingSpeed", 0.2f);
            EngineHost.SetField(bar, "flagFillingTime", 0.5f);
            // The format has three slots: string.Format("{0}Wave {1}/{2}", "", 1, 2) yields "Wave
            // 1/2".
            EngineHost.SetField(bar, "waveTextFormat", "{0}Wave {1}/{2}");
        }

        static PlayerCampView Camp(Transform parent)
        {
            var campObject = Child("Camp", parent);
            // The camp is placed locally at (0, 0, -5) under PlayerState.
            campObject.transform.localPosition = new Vector3(0, 0, -5);
            var camp = campObject.AddComponent<PlayerCampView>();
            var trigger = campObject.AddComponent<TriggerEventsSender>();
            var collider = campObject.AddComponent<BoxCollider>();
            // A trigger box 4 wide, 2 high and 4 deep.
            collider.isTrigger = true;
            collider.size = new Vector3(4, 2, 4);
            EngineHost.SetField(camp, "hitpointsBar", HitpointsBar("CampHitpoints", campObject.transform));
            EngineHost.SetField(camp, "fillProgress", Child("CampFill", campObject.transform).AddComponent<Image>());
            EngineHost.SetField(camp, "triggerEventsSenders", new List<TriggerEventsSender> { trigger });
            // Empty lists for the camp's own tower points and, below, its upgrade effects.
            EngineHost.SetField(camp, "towerPoints", new List<Transform>());
            EngineHost.SetField(camp, "payTarget", Child("PayTarget", campObject.transform).transform);
            var visual = Child("CampVisual", campObject.transform).transform;
            EngineHost.SetField(camp, "damageAnimTransform", visual);
            // One transform serves as both the damage animation target and the camp visual.
            EngineHost.SetField(camp, "campVisual", visual);
            EngineHost.SetField(camp, "coinsText", Child("CampCoins", campObject.transform).AddComponent<TextMeshPro>());
            EngineHost.SetField(camp, "levelText", Child("CampLevel", campObject.transform).AddComponent<TextMeshPro>());
            EngineHost.SetField(camp, "repairIcon", Hidden("RepairIcon", campObject.transform));
            EngineHost.SetField(camp, "upgradeIcon", Hidden("UpgradeIcon", campObject.transform));
            EngineHost.SetField(camp, "healFx", Child("HealFx", campObject.transform).AddComponent<ParticleSystem>());
            EngineHost.SetField(camp, "upgradeFxs", new List<ParticleSystem>());
            EngineHost.SetField(camp, "upgradeTriggerTransform", Child("UpgradeTrigger", campObject.transform).transform);
            EngineHost.SetField(camp, "selectHeroesPopup", Hidden("SelectHeroesPopup", campObject.transform));
            // The camp's stat labels, in CampStatsType's order, and its base stats.
            var statViews = new List<CampStatsDataView>();
            // The names follow CampStatsType's order, HitPoints then Damage, the same order as the
            // popup's panels.
            foreach (var stat in new[] { "HitPoints", "Damage" })
            {
                var statView = Child("Camp" + stat + "Stat", campObject.transform).AddComponent<CampStatsDataView>();
                EngineHost.SetField(statView, "nameText", Child("Camp" + stat + "Name", statView.transform).AddComponent<TextMeshPro>());
                EngineHost.SetField(statView, "valueText", Child("Camp" + stat + "Value", statView.transform).AddComponent<TextMeshPro>());
                statViews.Add(statView);
            }
            EngineHost.SetField(camp, "spawnedCampDataView", statViews);
            // The base stats are HitPoints with health 100 and Damage with fight_power 10. These
            // match the MinValue 100 and 10 of HpCampUpgradeStatsInfo and DmgCampUpgradeStatsInfo.
            var baseStats = new CampStatsInfoList();
            baseStats.s.Add(new CampBaseStatsInfo { stats_name = "HitPoints", health = 100 });
            baseStats.s.Add(new CampBaseStatsInfo { stats_name = "Damage", fight_power = 10 });
            EngineHost.SetField(camp, "campStatsInfo", baseStats);
            EngineHost.SetField(camp, "pointShowingTime", 0.3f);
            EngineHost.SetField(camp, "textScalingTime", 0.2f);
            EngineHost.SetField(camp, "damageScalingTime", 0.1f);
            EngineHost.SetField(camp, "damageScalingAmount", 1.1f);
            EngineHost.SetField(camp, "payDelayTime", 1f);
            return camp;
        }

        static PlayerCharacterView Hero(Transform parent)
        {
            var heroObject = Child("Hero", parent);
            // Tagged Player and put on layer 9, the CombatUnit slot set at the top of Build.
            heroObject.tag = "Player";
            heroObject.layer = 9;
            var hero = heroObject.AddComponent<PlayerCharacterView>();
            var body = heroObject.AddComponent<Rigidbody>();
            // Kinematic, so physics forces do not move the hero.
            body.isKinematic = true;
            heroObject.AddComponent<CapsuleCollider>();
            var trigger = heroObject.AddComponent<TriggerEventsSender>();
            var range = Child("AttackRange", heroObject.transform);
            var rangeCollider = range.AddComponent<SphereCollider>();
            rangeCollider.isTrigger = true;
            // The radius of 10 equals PlayerOptions.attackRange.
            rangeCollider.radius = 10;
            var bodyObject = Child("Body", heroObject.transform);
            EngineHost.SetField(hero, "playerRigidbody", body);
            // PlayerCharacterAnimator sits on the Body child together with the Animator it drives.
            var heroAnimator = bodyObject.AddComponent<PlayerCharacterAnimator>();
            EngineHost.SetField(heroAnimator, "animator", bodyObject.AddComponent<Animator>());
            EngineHost.SetField(hero, "animator", heroAnimator);
            EngineHost.SetField(hero, "playerBody", bodyObject.transform);
            EngineHost.SetField(hero, "payPoint", Child("PayPoint", heroObject.transform).transform);
            var head = Child("Head", heroObject.transform);
            // The head sits 2 above the hero's origin. PlayerOptions.PlayerHead finds it by the
            // name "Head".
            head.transform.localPosition = new Vector3(0, 2, 0);
            EngineHost.SetField(hero, "lookAtPoint", head.transform);
            EngineHost.SetField(hero, "triggerEventsSender", trigger);
            EngineHost.SetField(hero, "hitpointsBar", HitpointsBar("HeroHitpoints", heroObject.transform));
            EngineHost.SetField(hero, "levelObjectsContainer", Child("LevelObjects", heroObject.transform).transform);
            EngineHost.SetField(hero, "attackRangeObject", range.transform);
            EngineHost.SetField(hero, "rangeCollider", rangeCollider);
            EngineHost.SetField(hero, "playerRenderer", bodyObject.AddComponent<MeshRenderer>());
            EngineHost.SetField(hero, "weaponParentTransforms", new List<Transform> { Child("WeaponParent", heroObject.transform).transform });
            // The starter pack back item starts hidden while the default one is shown.
            EngineHost.SetField(hero, "starterPackBackItemObject", Hidden("StarterPackBackItem", heroObject.transform));
            EngineHost.SetField(hero, "defaultPackBackItemObject", Child("DefaultBackItem", heroObject.transform));
            EngineHost.SetField(hero, "lookAtPointDistance", 5f);
            EngineHost.SetField(hero, "fadingsCount", 3);
            EngineHost.SetField(hero, "fadingTime", 0.1f);
            return hero;
        }

        static GameObject TowerPoint(string name, Transform parent, Vector3 position)
        {
            var point = Child(name, parent);
            point.transform.localPosition = position;
            // Positioned first, then given the same fields as the registered tower point prefabs.
            TowerPointFields(point);
            return point;
        }

        /// <summary>A tower point: its trigger, its build menu (shown while empty) and three stages: build 30, upgrades 60 and 120.</summary>
        static void TowerPointFields(GameObject point)
        {
            var view = point.AddComponent<TowerPointView>();
            // Shared by the scene's tower points and two registered prefabs, so a change here
            // changes all of them.
            EngineHost.SetField(view, "triggerEventsSender", point.AddComponent<TriggerEventsSender>());
            var collider = point.AddComponent<SphereCollider>();
            collider.isTrigger = true;
            // A trigger sphere of radius 1.5 around the point.
            collider.radius = 1.5f;
            EngineHost.SetField(view, "towerContainer", point.transform);
            // The menu is named from the point, for example "TowerPoint1BuildMenu". For a prefab,
            // the point's name is the one Register gives it.
            var menu = Child(point.name + "BuildMenu", point.transform);
            // The label's 30 repeats the first stage's UpgradePrice.
            Text(point.name + "BuildPrice", menu.transform, "Build 30");
            EngineHost.SetField(view, "menuObject", menu);
            // Three stages, each with its price and the tower type built: 30 Default, 60
            // Upgraded_1, 120 Upgraded_2.
            EngineHost.SetField(view, "upgradingStages", new List<TowerUpgradingStageInfo>
            {
                new TowerUpgradingStageInfo { UpgradePrice = 30, Prefab = TowerType.Default },
                new TowerUpgradingStageInfo { UpgradePrice = 60, Prefab = TowerType.Upgraded_1 },
                new TowerUpgradingStageInfo { UpgradePrice = 120, Prefab = TowerType.Upgraded_2 },
            });
        }

        /// <summary>A cannon tower: a gun with its fire point, and its range trigger.</summary>
        static void Tower(GameObject tower)
        {
            // Registered for all three tower types, so they share every value set here.
            var view = tower.AddComponent<TowerView>();
            var gun = Child("Gun", tower.transform);
            EngineHost.SetField(view, "gunTransform", gun.transform);
            EngineHost.SetField(view, "firePoint", Child("FirePoint", gun.transform).transform);
            EngineHost.SetField(view, "payPoint", Child("TowerPayPoint", tower.transform).transform);
            var range = Child("TowerRange", tower.transform);
            var rangeCollider = range.AddComponent<SphereCollider>();
            rangeCollider.isTrigger = true;
            // Towers fire within a trigger sphere of radius 8.
            rangeCollider.radius = 8;
            EngineHost.SetField(view, "triggerEventsSender", range.AddComponent<TriggerEventsSender>());
            EngineHost.SetField(view, "animator", tower.AddComponent<Animator>());
            EngineHost.SetField(view, "idleRotationAngles", 60f);
            EngineHost.SetField(view, "idleRotationSpeed", 1f);
            EngineHost.SetField(view, "aimingSpeed", 10f);
            EngineHost.SetField(view, "reloadTime", 1f);
            // Towers use the same bullet and shoot effect types as the hero's weapon.
            EngineHost.SetField(view, "bulletPrefab", BulletType.DefaultBullet);
            EngineHost.SetField(view, "shootFx", ShootFxType.PlayerShootFx);
            EngineHost.SetField(view, "AimingEpsilon", 5f);
            EngineHost.SetField(view, "scalingTime", 0.2f);
            EngineHost.SetField(view, "showingAnimationTime", 0.3f);
            EngineHost.SetField(view, "hidingAnimTime", 0.3f);
        }

        /// <summary>
        /// A stage of the enemies' territory at its place: an attack point before it, enemies of three kinds in two
        /// waves, its flag, its boss, the camp a win raises there and the stage's reward. The first stage's objects
        /// keep plain names (EnemiesState, Enemy1, Boss1); a later one's carry its number.
        /// </summary>
        static EnemiesStateView EnemiesState(Transform root, int number, Vector3 place)
        {
            // The first stage is named "EnemiesState", the name Helpers' Find path uses; later
            // stages append their number.
            var stateObject = Child(number == 1 ? "EnemiesState" : "EnemiesState" + number, root);
            stateObject.transform.position = place;
            var state = stateObject.AddComponent<EnemiesStateView>();

            var attackPoint = Child("AttackPoint", stateObject.transform);
            // This is a world position. For the first stage at (0, 0, 30) the attack point is at
            // (0, 0, 15); for the second stage it is at (20, 0, 15).
            attackPoint.transform.position = place + new Vector3(0, 0, -15);
            var pointView = attackPoint.AddComponent<AttackPointView>();
            var pointTrigger = attackPoint.AddComponent<TriggerEventsSender>();
            var pointCollider = attackPoint.AddComponent<SphereCollider>();
            pointCollider.isTrigger = true;
            pointCollider.radius = 2;
            var fill = Child("AttackPointFill", attackPoint.transform).AddComponent<Image>();
            fill.fillAmount = 0;
            EngineHost.SetField(pointView, "triggerEventsSender", pointTrigger);
            EngineHost.SetField(pointView, "fillProgressBar", fill);
            EngineHost.SetField(pointView, "holdingTime", 1f);
            EngineHost.SetField(pointView, "hidingTime", 0.3f);

            var attackPosition = Child("AttackPosition", stateObject.transform).transform;
            // The attack position is 5 in front of the stage, (0, 0, 25) for the first stage.
            attackPosition.position = place + new Vector3(0, 0, -5);
            var attacking = Child("AttackingEnemies", stateObject.transform).transform;
            var defence = Child("DefenceEnemies", stateObject.transform).transform;
            // Two waves of the state's own enemies: two soldiers, then a soldier, a spider and a plane.
            var waves = new List<GameObject> { Child("Wave1", attacking), Child("Wave2", attacking) };
            // An offset that keeps soldier names unique across stages. Stage 1 gives 0, so Enemy1
            // to Enemy3; stage 2 gives 3, so Enemy4 to Enemy6.
            int soldiers = 3 * (number - 1);
            Enemy<EnemyView>("Enemy" + (soldiers + 1), waves[0].transform, place + new Vector3(-2, 0, -2), EnemyType.Default);
            Enemy<EnemyView>("Enemy" + (soldiers + 2), waves[0].transform, place + new Vector3(2, 0, -2), EnemyType.Default);
            Enemy<EnemyView>("Enemy" + (soldiers + 3), waves[1].transform, place + new Vector3(-2, 0, 2), EnemyType.Default);
            var spider = Enemy<SpiderEnemyView>("Spider" + number, waves[1].transform, place + new Vector3(2, 0, 2), EnemyType.Spider_Lvl_1);
            // When the spider dies it spawns exactly two Default enemies within radius 2.
            EngineHost.SetField(spider, "spawnOnDeadCount", new Vector2Int(2, 2));
            EngineHost.SetField(spider, "spawnType", EnemyType.Default);
            EngineHost.SetField(spider, "spawnRadius", 2f);
            // A plane: it flies over the camp at 8-8.5 m (out of the hero's 8 m pull, in its 10 m range from under the
            // circle), circles it (a turn in 4 s) and drops a bomb each turn. As slow as a soldier.
            var plane = Enemy<PlaneEnemyView>("Plane" + number, waves[1].transform, place + new Vector3(0, 0, 4), EnemyType.Plane);
            EngineHost.SetField(plane, "minMaxFlyingSpeed", new Vector2(2, 3));
            EngineHost.SetField(plane, "minMaxMovingSpeed", new Vector2(2, 3)); // the hero's sighting keeps its pace
            EngineHost.SetField(plane, "minMaxFlyingHeight", new Vector2(8, 8.5f));
            // The plane turns 90 degrees per second in the negative direction, a full circle in 4.
            EngineHost.SetField(plane, "rotationSpeed", -90f);
            EngineHost.SetField(plane, "bulletType", BulletType.PlaneBomb_0);
            var bombPoint = Child("AttackDirection", plane.transform).transform;
            bombPoint.localRotation = Quaternion.Euler(90, 0, 0); // bombs fall straight down
            EngineHost.SetField(plane, "attackDirection", bombPoint);

            // The id always carries the number, so the first stage's id is "EnemiesState1" even
            // though its object is named "EnemiesState".
            EngineHost.SetField(state, "id", "EnemiesState" + number);
            // The order equals the stage number.
            EngineHost.SetField(state, "order", number);
            EngineHost.SetField(state, "winRewardAmount", 100);
            EngineHost.SetField(state, "stateRenderer", stateObject.AddComponent<MeshRenderer>());
            EngineHost.SetField(state, "stateTransform", stateObject.transform);
            // The flag stands at place + (8, 0, -18), which is (8, 0, 12) for the first stage.
            EngineHost.SetField(state, "flag", Flag(stateObject.transform, place + new Vector3(8, 0, -18)));
            EngineHost.SetField(state, "propsContainer", Child("StateProps", stateObject.transform).transform);
            // The wave objects in order; the first one is also set as firstWaveContainer.
            EngineHost.SetField(state, "attackWaveObjects", waves);
            EngineHost.SetField(state, "attackGates", Child("AttackGates", stateObject.transform).transform);
            EngineHost.SetField(state, "attackPosition", attackPosition);
            EngineHost.SetField(state, "firstWaveContainer", waves[0].transform);
            EngineHost.SetField(state, "attackingEnemiesContainer", attacking);
            EngineHost.SetField(state, "defenceEnemiesContainer", defence);
            EngineHost.SetField(state, "campTowerPointType", Prefabs.CampTowerPoint_Default);
            // Empty lists: the stage has no tower points of its own and no objects to hide or show
            // on a win.
            EngineHost.SetField(state, "towerPoints", new List<GameObject>());
            EngineHost.SetField(state, "winHidingObjects", new List<GameObject>());
            EngineHost.SetField(state, "winShowingObjects", new List<GameObject>());
            EngineHost.SetField(state, "attackRange", 20f);
            EngineHost.SetField(state, "minMaxSplineOffset", new Vector2(-1, 1));
            EngineHost.SetField(state, "gatesMovingOffsetY", 2f);
            EngineHost.SetField(state, "gatesMovingTime", 0.5f);

            // Sets the selected configuration's reward multiplier to 100, written as a long
            // literal.
            EngineHost.SetField(state.GetSelectedStateConfiguration().Reward, "exponentialMultiplier", 100L);
            var campParent = Child("StateCamp", stateObject.transform);
            EngineHost.SetField(state, "campParent", campParent.transform);
            EngineHost.SetField(state, "campSpringAnimator", campParent.AddComponent<Animator>());
            var stateTower = Child("StateTower", stateObject.transform);
            // A gray tower, the stage's only colour-changeable object.
            stateTower.AddComponent<MeshRenderer>().material = new Material { color = Color.gray };
            EngineHost.SetField(state, "colorChangables", new List<GameObject> { stateTower });
            // The stage's boss: it comes out once the waves are beaten, and its death wins the stage.
            var boss = Enemy<EnemyView>("Boss" + number, defence, place + new Vector3(0, 0, 4), EnemyType.Default);
            // The enum value is offset by the stage: the first stage gets BOSS_1, the second the
            // value one above it.
            EngineHost.SetField(boss, "enemyId", EnemyID.BOSS_1 + (number - 1));
            return state;
        }

        /// <summary>The stage's flag at its position: its capture zone, its cloth between the top and bottom points.</summary>
        static StateFlag Flag(Transform parent, Vector3 position)
        {
            var flagObject = Child("Flag", parent);
            // The flag is placed by world position.
            flagObject.transform.position = position;
            var flag = flagObject.AddComponent<StateFlag>();
            var zone = flagObject.AddComponent<SphereCollider>();
            zone.isTrigger = true;
            // The capture trigger has radius 2.
            zone.radius = 2;
            var top = Child("FlagTop", flag.transform).transform;
            top.localPosition = new Vector3(0, 3, 0);
            var bottom = Child("FlagBottom", flag.transform).transform;
            bottom.localPosition = new Vector3(0, 0.5f, 0);
            var cloth = Child("FlagCloth", flag.transform);
            // The cloth starts at the top point (0, 3, 0); the bottom point is at 0.5.
            cloth.transform.localPosition = top.localPosition;
            var circle = Child("CaptureCircle", flag.transform).AddComponent<SpriteRenderer>();
            // Alpha 0, so the capture circle starts invisible.
            circle.color = new Color(1, 1, 1, 0);
            // Two defence points, both at the flag's origin.
            EngineHost.SetField(flag, "enemyPoints", new List<Transform> { Child("DefencePoint1", flag.transform).transform, Child("DefencePoint2", flag.transform).transform });
            EngineHost.SetField(flag, "topFlagPoint", top);
            EngineHost.SetField(flag, "bottomFlagPoint", bottom);
            EngineHost.SetField(flag, "flagTransform", cloth.transform);
            EngineHost.SetField(flag, "enemyFlag", Child("EnemyFlag", cloth.transform));
            // The player's flag starts hidden while the enemy's flag shows.
            EngineHost.SetField(flag, "playerFlag", Hidden("PlayerFlag", cloth.transform));
            EngineHost.SetField(flag, "capturingSphere", zone);
            EngineHost.SetField(flag, "capturingSprite", circle);
            EngineHost.SetField(flag, "ringAnimation", Hidden("CaptureRing", flag.transform));
            EngineHost.SetField(flag, "capturingSpeed", 1f);
            return flag;
        }

        /// <summary>An enemy: its body, an animator and a hit points bar.</summary>
        static T Enemy<T>(string name, Transform parent, Vector3 position, EnemyType type) where T : BaseEnemyView
        {
            var enemyObject = Child(name, parent);
            enemyObject.transform.position = position;
            // The rigidbody, collider and Body child exist before the view component is added and
            // its fields are set.
            var renderer = EnemyBody(enemyObject);
            var view = enemyObject.AddComponent<T>();
            EnemyFields(view, enemyObject, renderer, type);
            return view;
        }

        /// <summary>The enemy's live physics body on its root (layer Enemies), its look on the Body child (child 0).</summary>
        static Renderer EnemyBody(GameObject enemyObject)
        {
            // Layer 8 is the Enemies slot set at the top of Build.
            enemyObject.layer = 8;
            enemyObject.AddComponent<Rigidbody>();
            enemyObject.AddComponent<CapsuleCollider>();
            // Made before any other child, so it stays child 0; EnemyFields adds Hitpoints,
            // Effects and LookAtPoint after it.
            var renderer = Child("Body", enemyObject.transform).AddComponent<MeshRenderer>();
            renderer.material = new Material { color = Color.green };
            return renderer;
        }

        /// <summary>
        /// Shared by placed enemies and the pooled prefab. Only hit points, XP and reward depend on
        /// the type.
        /// </summary>
        static void EnemyFields(BaseEnemyView view, GameObject enemyObject, Renderer renderer, EnemyType type)
        {
            EngineHost.SetField(view, "type", type);
            // Default enemies get 30 hit points, 5 XP and reward 3. Every other type passed here,
            // the spider and the plane, gets 60, 12 and 8.
            EngineHost.SetField(view, "hitPoints", type == EnemyType.Default ? 30f : 60f);
            EngineHost.SetField(view, "xpPoints", type == EnemyType.Default ? 5f : 12f);
            EngineHost.SetField(view, "damageAmount", 4f);
            EngineHost.SetField(view, "damageHitRadius", 1f);
            EngineHost.SetField(view, "rewardAmount", type == EnemyType.Default ? 3 : 8);
            EngineHost.SetField(view, "attackDistance", 2f);
            EngineHost.SetField(view, "playerAttackDamage", 5f);
            // Moving speed ranges from 2 to 3, the same range the plane sets again.
            EngineHost.SetField(view, "minMaxMovingSpeed", new Vector2(2, 3));
            EngineHost.SetField(view, "unfollowDistance", 30f);
            EngineHost.SetField(view, "hitpointsBar", HitpointsBar("Hitpoints", enemyObject.transform));
            EngineHost.SetField(view, "animator", enemyObject.AddComponent<Animator>());
            EngineHost.SetField(view, "meshRenderer", renderer);
            EngineHost.SetField(view, "deadMaterial", new Material { color = Color.gray });
            // The effects shown on the enemy, by index: knock, slowing, stun, burning.
            var effects = Child("Effects", enemyObject.transform).transform;
            // The effect children are created in index order knock, slowing, stun, burning, and
            // all start hidden.
            foreach (var effect in new[] { "KnockFx", "SlowingFx", "StunFx", "BurningFx" })
                Hidden(effect, effects);
            EngineHost.SetField(view, "damageEffectContainer", effects);
            // The SplineFollower sits on the enemy's root object.
            EngineHost.SetField(view, "splineFollower", enemyObject.AddComponent<Dreamteck.Splines.SplineFollower>());
            EngineHost.SetField(view, "lookAtPoint", Child("LookAtPoint", enemyObject.transform).transform);
            EngineHost.SetField(view, "coloringTime", 0.1f);
        }

        static PoolEntity EnemyPrefab()
        {
            var prefab = EngineHost.Prefab("PooledEnemy", p =>
            {
                // PoolEntity is added first, then the same body and fields as a placed Default
                // enemy. The prefab is returned through its PoolEntity.
                p.AddComponent<PoolEntity>();
                var renderer = EnemyBody(p);
                EnemyFields(p.AddComponent<EnemyView>(), p, renderer, EnemyType.Default);
            });
            return prefab.GetComponent<PoolEntity>();
        }

        static HitpointsBar HitpointsBar(string name, Transform parent)
        {
            var barObject = Child(name, parent);
            var bar = barObject.AddComponent<HitpointsBar>();
            var slider = barObject.AddComponent<Slider>();
            // Set before the bar reads its slider.
            slider.value = 1; // full until the first hit
            EngineHost.SetField(bar, "progressBar", slider);
            EngineHost.SetField(bar, "progressImage", Child("Fill", barObject.transform).AddComponent<Image>());
            // An empty Gradient for the bar's stage colours.
            EngineHost.SetField(bar, "stagesGradient", new Gradient());
            return bar;
        }

        /// <summary>
        /// Builds one level entry with its HP, Speed and Recovery stats in that order.
        /// </summary>
        static PlayerLevelInfo PlayerLevel(int cost, int xp, float hp, float speed, float recovery)
        {
            return new PlayerLevelInfo
            {
                NextLevelCost = cost,
                NextLevelXp = xp,
                StatInfos = new List<PlayerStatInfo>
                {
                    new PlayerStatInfo { Type = PlayerStatsType.HP, Value = hp },
                    new PlayerStatInfo { Type = PlayerStatsType.Speed, Value = speed },
                    new PlayerStatInfo { Type = PlayerStatsType.Recovery, Value = recovery },
                },
            };
        }

        /// <summary>
        /// The DefaultCannon asset has WeaponType.Pistol, whose prefab RegisterPrefabs registers at
        /// "Weapons/Pistol".
        /// </summary>
        static WeaponInfo Weapon()
        {
            return EngineHost.Asset<WeaponInfo>("DefaultCannon", w =>
            {
                w.Id = "default_cannon";
                w.isUnlocked = true;
                w.WeaponType = WeaponType.Pistol;
                w.BulletType = BulletType.DefaultBullet;
                w.ShootFxType = ShootFxType.PlayerShootFx;
                w.damage = 10;
                w.speed = 20;
                w.recovery = 0.5f;
                // Three levels with upgrade costs 50, 120 and 300 and damage 10, 15 and 22.
                w.Levels = new List<WeaponLevelInfo>
                {
                    WeaponLevel(50, 10), WeaponLevel(120, 15), WeaponLevel(300, 22),
                };
            });
        }

        /// <summary>
        /// Each level carries a single Damage stat with id "damage".
        /// </summary>
        static WeaponLevelInfo WeaponLevel(int cost, float damage)
        {
            return new WeaponLevelInfo
            {
                UpradeToNextCost = cost,
                WeaponStats = new List<WeaponStatInfo> { new WeaponStatInfo { Type = WeaponStatType.Damage, Id = "damage", Value = damage } },
            };
        }

        /// <summary>Blank prefabs at the Resources paths the code loads: the components it takes from each.</summary>
        static void RegisterPrefabs()
        {
            // Every BulletType gets a BulletView prefab at its path. The foreach variable is a new
            // variable per iteration, so each lambda keeps its own type.
            foreach (BulletType type in System.Enum.GetValues(typeof(BulletType)))
                Register(type.GetPath(), p =>
                {
                    var bullet = p.AddComponent<BulletView>();
                    EngineHost.SetField(bullet, "type", type);
                    EngineHost.SetField(bullet, "movingSpeed", 20f);
                    EngineHost.SetField(bullet, "appliedDamage", 10f);
                    EngineHost.SetField(bullet, "damagingDistance", 0.5f);
                    EngineHost.SetField(bullet, "minMaxDamageForce", new Vector2(1, 2));
                    EngineHost.SetField(bullet, "minMaxDamageRadius", new Vector2(0.5f, 1));
                    EngineHost.SetField(bullet, "targetsInSequence", 1);
                    EngineHost.SetField(bullet, "lifeTimeDistance", 30f);
                });
            // Every PooledFxType gets a prefab. EarnCoinFx receives an EarnCoinFx with an
            // Animator, the others a BaseFx, and all of them go through Fx.
            foreach (PooledFxType type in System.Enum.GetValues(typeof(PooledFxType)))
                Register(type.GetPath(), p => Fx(type == PooledFxType.EarnCoinFx ? CoinFx(p) : p.AddComponent<BaseFx>()));
            // Every ShootFxType gets a ShootFx prefab set up by Fx.
            foreach (ShootFxType type in System.Enum.GetValues(typeof(ShootFxType)))
                Register(type.GetPath(), p => Fx(p.AddComponent<ShootFx>()));
            // "Weapons/" + WeaponType.Pistol gives "Weapons/Pistol". The BaseWeapon there gets a
            // StartPoint child.
            Register("Weapons/" + WeaponType.Pistol, p =>
                EngineHost.SetField(p.AddComponent<BaseWeapon>(), "startPoint", Child("StartPoint", p.transform).transform));
            // The gold currency prefab carries only a MeshRenderer.
            Register(Prefabs.CurrencyGold.GetPath(), p => p.AddComponent<MeshRenderer>());
            // The currency container's trigger box doubles as its spawning area.
            Register(Prefabs.CurrencyContainer.GetPath(), p =>
            {
                var container = p.AddComponent<CurrencyContainerView>();
                var area = p.AddComponent<BoxCollider>();
                area.isTrigger = true;
                EngineHost.SetField(container, "spawningArea", area);
                EngineHost.SetField(container, "eventsSender", p.AddComponent<TriggerEventsSender>());
                EngineHost.SetField(container, "spawnRadius", 1f);
                EngineHost.SetField(container, "minMaxFallingTime", new Vector2(0.2f, 0.4f));
                EngineHost.SetField(container, "initLockingTime", 0.3f);
                EngineHost.SetField(container, "collectingSpeed", 15f);
            });
            // Floating text rises 1 over 0.5, then hides over 0.2.
            Register(Prefabs.FloatingTextPrefab.GetPath(), p =>
            {
                var floating = p.AddComponent<FloatingText>();
                EngineHost.SetField(floating, "text", p.AddComponent<TextMeshPro>());
                EngineHost.SetField(floating, "risingHeight", 1f);
                EngineHost.SetField(floating, "risingTime", 0.5f);
                EngineHost.SetField(floating, "hidingTime", 0.2f);
            });
            // Three plain particle effect prefabs.
            foreach (var fxPrefab in new[] { Prefabs.TowerUpgradeFx, Prefabs.PlayerLevelUpFx, Prefabs.FxEnemyInvisFx })
                Register(fxPrefab.GetPath(), p => p.AddComponent<ParticleSystem>());
            // The EpicToonFX scripts: the portal's light fades out and the portal turns; the explosion's sound gets a random pitch.
            Register(Prefabs.FxPortal.GetPath(), p =>
            {
                p.AddComponent<ParticleSystem>();
                p.AddComponent<Light>().intensity = 2;
                p.AddComponent<EpicToonFX.ETFXLightFade>().life = 1;
                p.AddComponent<EpicToonFX.ETFXRotation>().rotateVector = new Vector3(0, 90, 0);
            });
            Register(Prefabs.ExplosionFx.GetPath(), p =>
            {
                p.AddComponent<ParticleSystem>();
                p.AddComponent<AudioSource>();
                p.AddComponent<EpicToonFX.ETFXPitchRandomizer>();
            });
            // TowerPoint and CampTowerPoint_Default share TowerPointFields; the second is the type
            // given to PlayerState and each stage.
            Register(Prefabs.TowerPoint.GetPath(), TowerPointFields);
            Register(Prefabs.CampTowerPoint_Default.GetPath(), TowerPointFields);
            // All three tower types are built by Tower with identical settings.
            foreach (var towerType in new[] { TowerType.Default, TowerType.Upgraded_1, TowerType.Upgraded_2 })
                Register(towerType.GetPath(), Tower);
        }

        static EarnCoinFx CoinFx(GameObject prefab)
        {
            // EarnCoinFx is passed to Fx as a BaseFx, which then adds its particle system and
            // timing.
            var fx = prefab.AddComponent<EarnCoinFx>();
            EngineHost.SetField(fx, "animator", prefab.AddComponent<Animator>());
            return fx;
        }

        static void Fx(BaseFx fx)
        {
            // The main particle system is added to the effect's own object.
            EngineHost.SetField(fx, "mainParticleSystem", fx.gameObject.AddComponent<ParticleSystem>());
            EngineHost.SetField(fx, "isParticleFx", true);
            EngineHost.SetField(fx, "playTime", 0.5f);
        }

        static void Register(string path, System.Action<GameObject> build)
        {
            // The prefab is named after the text following the last slash, so "Weapons/Pistol"
            // gives "Pistol". A path without a slash makes LastIndexOf return -1 and keeps the
            // whole path.
            EngineHost.RegisterResource(path, EngineHost.Prefab(path.Substring(path.LastIndexOf('/') + 1), build));
        }

        static T ButtonView<T>(string name, Transform parent, string label) where T : BaseButtonView
        {
            var buttonObject = Child(name, parent);
            // The Button and its label exist before the view is added and given that button.
            var button = buttonObject.AddComponent<Button>();
            Text(name + "Label", buttonObject.transform, label);
            var view = buttonObject.AddComponent<T>();
            EngineHost.SetField(view, "button", button);
            return view;
        }

        static void CurrencyLabel(string name, Transform parent)
        {
            var text = Text(name, parent, "");
            var view = text.gameObject.AddComponent<CurrencyAmountTextView>();
            EngineHost.SetField(view, "currencyText", text);
            EngineHost.SetField(view, "type", CurrencyType.Coins);
            // The text format is "Coins {0}", so 120 coins read "Coins 120".
            EngineHost.SetField(view, "textFormat", "Coins {0}");
        }

        static TextMeshProUGUI Text(string name, Transform parent, string value)
        {
            var text = Child(name, parent).AddComponent<TextMeshProUGUI>();
            text.text = value;
            return text;
        }

        /// <summary>
        /// Creates the child and deactivates it at once, before any caller uses it.
        /// </summary>
        static GameObject Hidden(string name, Transform parent)
        {
            var child = Child(name, parent);
            child.SetActive(false);
            return child;
        }

        static GameObject Child(string name, Transform parent)
        {
            var child = new GameObject(name);
            // With worldPositionStays false, the child keeps an identity local transform under its
            // parent; callers then set either localPosition or world position.
            child.transform.SetParent(parent, false);
            return child;
        }
    }

    /// <summary>Stands in for an Animator playing a screen's fade-in clip (Unity data): each time the object is shown,
    /// the clip's end event fires after its length.</summary>
    public class FadeInClip : MonoBehaviour
    {
        /// <summary>
        /// The clip length defaults to 0.3.
        /// </summary>
        public float length = 0.3f;
        public UnityEngine.Events.UnityEvent onEnd = new UnityEngine.Events.UnityEvent();

        /// <summary>
        /// Each enable starts a new wait. Deactivating the object stops that coroutine, so onEnd
        /// fires only after the object has stayed active for the full length.
        /// </summary>
        void OnEnable() => StartCoroutine(Play());

        System.Collections.IEnumerator Play()
        {
            yield return new WaitForSeconds(length);
            // Runs whatever listeners were added, such as a screen's OnFadeInComplete.
            onEnd.Invoke();
        }
    }
}
