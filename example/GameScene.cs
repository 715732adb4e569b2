// The host's game part (003): the layer table, MainContextRoot with OptionsRoot and every options component, the UI
// canvas (menu, battle UI, popups), the player's state (camp, hero, tower points), the enemies' territory, and the
// prefabs of the Resources folder at the paths the code's [Description] attributes name: blank placeholders (no
// art), GameObjects with the components the code takes from them. Built as a scene file would set the fields.
// Everything lies under MainContextRoot, made first: its Awake starts the context, and the views under it are
// mediated (injected) right after Launch, before their own Awake.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class GameScene
    {
        public static void Build()
        {
            // Tags & Layers: the layers the code names (Variables.Layers, LayerMask.NameToLayer/GetMask).
            EngineHost.SetLayer(8, "Enemies");
            EngineHost.SetLayer(9, "CombatUnit");
            EngineHost.SetLayer(10, "UIAllowMovement");

            var rootObject = new GameObject("MainContextRoot");
            var contextRoot = rootObject.AddComponent<MainContextRoot>();
            var root = rootObject.transform;

            var camera = Child("Main Camera", root);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 20, -15);
            camera.transform.eulerAngles = new Vector3(50, 0, 0);

            var bullets = Child("Bullets", root).transform;
            var coins = Child("Coins", root).transform;
            var fx = Child("Fx", root).transform;
            var currencies = Child("Currencies", root).transform;
            var enemiesPool = Child("EnemiesPool", root).transform;

            var initializer = Child("GameInitializer", root).AddComponent<GameInitializer>();
            EngineHost.SetField(initializer, "tags", new List<string> { "PlayerState" });

            // The player's state: the camp, the hero and two tower points.
            var playerStateObject = Child("PlayerState", root);
            playerStateObject.tag = "PlayerState";
            var playerState = playerStateObject.AddComponent<PlayerStateView>();
            var camp = Camp(playerStateObject.transform);
            var hero = Hero(playerStateObject.transform);
            var towerPoints = new List<GameObject>
            {
                TowerPoint("TowerPoint1", playerStateObject.transform, new Vector3(-4, 0, 2)),
                TowerPoint("TowerPoint2", playerStateObject.transform, new Vector3(4, 0, 2)),
            };
            EngineHost.SetField(playerState, "id", "PlayerState");
            EngineHost.SetField(playerState, "towerPoints", towerPoints);
            EngineHost.SetField(playerState, "winShowingObjects", new List<GameObject>());
            EngineHost.SetField(playerState, "campTowerPointType", Prefabs.CampTowerPoint_Default);

            var gameController = Child("GameController", root);
            EngineHost.SetField(gameController.AddComponent<GameController>(), "player", hero);
            gameController.AddComponent<Movement>();

            // The enemies' territory: an attack point and enemies of two kinds in two waves.
            var enemiesState = EnemiesState(root);

            // Options.
            var optionsObject = Child("OptionsRoot", root);
            var optionsRoot = optionsObject.AddComponent<OptionsRoot>();

            var common = optionsObject.AddComponent<CommonOptions>();
            common.CurrenciesContainer = currencies;
            common.BulletsContainer = bullets;
            common.CoinsPoolContainer = coins;
            common.FxPoolContainer = fx;
            common.SkinsColorStages = new List<Color> { Color.white, Color.red };
            common.CoinDistribution = new CoinDistribution { MinMaxPullingCoinDelay = new Vector2(0.1f, 0.3f) };
            common.CoinCollectFxName = "Prefabs/Fx/EarnCoinFx";
            EngineHost.SetField(common, "PlayerView", hero);
            common.DragDistance = 5;
            common.DragDistanceDuration = 0.3f;
            common.CampLevelDataSets = new List<PrefabsManager.CampLevelDataSet> { new PrefabsManager.CampLevelDataSet { EnemyColor = Color.red } };
            common.CurrencyContainerElements = new List<CurrencyContainerElement> { new CurrencyContainerElement { Key = "Coins", Type = CurrencyType.Coins } };
            common.CameraOptions = new CameraOptions { DefaultCameraPosition = Vector3.zero };
            common.CameraGroundTarget = Child("CameraGroundTarget", root).transform;
            common.TowerFallingHeight = 5;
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
            enemy.EnemyProperties = new EnemyProperties { Physic = false, Knockback = true, KnockbackDistance = 1 };
            enemy.DeathDelay = 1;
            enemy.DeathPhysicsReactingTime = 0.5f;
            enemy.DeathHidingTime = 0.5f;
            enemy.DeathHidingHeight = 1;
            enemy.EnemiesPool = enemiesPool;
            enemy.Prefab = EnemyPrefab();

            var player = optionsObject.AddComponent<PlayerOptions>();
            player.PlayerLevelInfos = new List<PlayerLevelInfo>
            {
                PlayerLevel(100, 50, 100, 5, 1),
                PlayerLevel(200, 150, 150, 6, 1.5f),
                PlayerLevel(400, 400, 200, 7, 2),
            };
            player.CampStatsUpgradingStages = new List<CampStatsUpgradingStages>();
            player.Weapons = new List<WeaponInfo> { Weapon() };
            player.CoinHpReairValue = 5;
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
            player.InitCurrencyPoint = hero.transform;
            player.CoinsTargetPoint = hero.transform;
            player.RespawnPoint = Child("RespawnPoint", playerStateObject.transform).transform;
            player.HpCampUpgradeStatsInfo = new UpgradeStatsInfo { StatId = 0, MinValue = 100, StatValueMultiplier = 0.5f, MaxLevel = 5 };
            player.DmgCampUpgradeStatsInfo = new UpgradeStatsInfo { StatId = 1, MinValue = 10, StatValueMultiplier = 0.5f, MaxLevel = 5 };
            player.CampPayStreakUpgradeStatsInfo = new UpgradeStatsInfo { StatId = 2, MinValue = 1, StatValueMultiplier = 0.5f, MaxLevel = 5 };
            player.PlayerHead = hero.transform.Find("Head");
            player.Transform = hero.transform;
            player.AttackRangeLevel = 1;
            player.PlayerMaxLevel = 3;
            player.damagePerShoot = 10;
            player.shootDelayPerShoot = 0.2f;
            player.attackRange = 10;
            player.bulletSpeed = 20;

            var remote = optionsObject.AddComponent<RemoteConfigOptions>();
            EngineHost.SetField(remote, "interGlobalDelayTime", 30);
            EngineHost.SetField(remote, "interAfterRewardedDelayTime", 30);
            EngineHost.SetField(remote, "interOnSessionStartDelayTime", 60);
            EngineHost.SetField(remote, "rewardedButtonCoinsAmount", 50);
            EngineHost.SetField(remote, "timeBetweenRewarded", 30000);
            EngineHost.SetField(remote, "playerDeathEnablingStateNum", 2);
            EngineHost.SetField(remote, "levelConfig", new List<LevelConfig>());
            EngineHost.SetField(remote, "starterPackShowingStateNum", 3);
            EngineHost.SetField(remote, "starterPackShowingSeconds", 300);
            EngineHost.SetField(remote, "starterPackCurrencyAmount", 500);

            var states = optionsObject.AddComponent<StatesOptions>();
            states.PlayerState = playerState;
            states.PropsContainer = Child("Props", root).transform;
            states.EnemyStates = new List<EnemiesStateView> { enemiesState };
            states.ShowRateUsAfterStateNum = 2;
            states.CallRateUsButtonCooldown = 60;
            states.TowerPointShowingTime = 0.3f;
            states.TowerPointShowingDelay = 0.1f;
            states.MaterialReplacingInfos = new List<WinLoseMaterialInfo>();

            var optimization = optionsObject.AddComponent<OptimizationOptions>();
            optimization.EnemyStatesEnablingDistance = 100;
            optimization.WinStatesEnablingDistance = 100;
            optimization.AlwaysEnableMaxStatesCount = 2;

            EngineHost.SetField(optionsRoot, "options", new List<BaseOptions> { common, enemy, player, remote, states, optimization });
            EngineHost.SetField(contextRoot, "optionsRoot", optionsRoot);

            Canvas(root);
            RegisterPrefabs();
        }

        /// <summary>The UI canvas: the menu, the battle UI (hidden until a level starts) and the popups (hidden).</summary>
        static void Canvas(Transform root)
        {
            var canvasObject = Child("UICanvas", root);
            var canvas = canvasObject.AddComponent<UICanvasView>();

            var menu = Child("MenuScreen", canvasObject.transform);
            menu.AddComponent<MenuScreenView>();
            ButtonView<PlayButtonView>("PlayButton", menu.transform, "Play");
            CurrencyLabel("CoinsLabel", menu.transform);
            var level = Text("LevelNumber", menu.transform, "");
            EngineHost.SetField(level.gameObject.AddComponent<LevelNumberText>(), "textFormat", "Level {0}");
            EngineHost.SetField(level.GetComponent<LevelNumberText>(), "numberText", level);
            var xp = Text("XpLabel", menu.transform, "");
            var xpView = xp.gameObject.AddComponent<XpTextView>();
            EngineHost.SetField(xpView, "xpText", xp);
            EngineHost.SetField(xpView, "textFormat", "XP {0}");
            var upgrade = ButtonView<UpgradePlayerButtonView>("UpgradePlayerButton", menu.transform, "Upgrade");
            var unlocked = Child("UpgradeUnlockedIcon", upgrade.transform);
            unlocked.AddComponent<Image>();
            EngineHost.SetField(upgrade, "upgradeUnlockedIcon", unlocked);
            var rewarded = ButtonView<RewardedCoinsButtonView>("RewardedCoinsButton", menu.transform, "Free coins");
            EngineHost.SetField(rewarded, "amountText", Text("RewardedCoinsAmount", rewarded.transform, ""));

            var play = Child("PlayScreen", canvasObject.transform);
            play.SetActive(false);
            ButtonView<PauseButtonView>("PauseButton", play.transform, "Pause");
            CurrencyLabel("BattleCoinsLabel", play.transform);
            WavesProgressBar(play.transform);

            EngineHost.SetField(canvas, "menuScreen", menu);
            EngineHost.SetField(canvas, "playScreen", play);

            // Pause popup.
            var pause = Child("PausePopup", canvasObject.transform);
            var pauseView = pause.AddComponent<PausePopupView>();
            EngineHost.SetField(pauseView, "popupBody", pause.AddComponent<CanvasGroup>());
            var continueButton = Child("ContinueButton", pause.transform).AddComponent<Button>();
            Text("ContinueLabel", continueButton.transform, "Continue");
            EngineHost.SetField(pauseView, "continueButton", continueButton);
            EngineHost.SetField(pauseView, "fadingTime", 0.3f);
            pause.SetActive(false);
        }

        static void WavesProgressBar(Transform parent)
        {
            var barObject = Child("WavesProgressBar", parent);
            var bar = barObject.AddComponent<WavesProgressBarView>();
            EngineHost.SetField(bar, "progressBar", Child("WavesProgress", barObject.transform).AddComponent<Slider>());
            var pointsContainer = new GameObject("StagePoints", typeof(RectTransform));
            pointsContainer.transform.SetParent(barObject.transform);
            EngineHost.SetField(bar, "pointsContainer", (RectTransform)pointsContainer.transform);
            EngineHost.SetField(bar, "stagePointPrefab", EngineHost.Prefab("StagePoint", p => p.AddComponent<Slider>()).GetComponent<Slider>());
            EngineHost.SetField(bar, "stateNameText", Text("StateName", barObject.transform, ""));
            EngineHost.SetField(bar, "waveNumberText", Text("WaveNumber", barObject.transform, ""));
            EngineHost.SetField(bar, "flagSlider", Child("FlagSlider", barObject.transform).AddComponent<Slider>());
            EngineHost.SetField(bar, "scalingTime", 0.2f);
            EngineHost.SetField(bar, "scalingValue", 1.2f);
            EngineHost.SetField(bar, "spawnScalingValue", 1.1f);
            EngineHost.SetField(bar, "spawnScalingSpeed", 0.2f);
            EngineHost.SetField(bar, "flagFillingTime", 0.5f);
            EngineHost.SetField(bar, "waveTextFormat", "Wave {0}");
        }

        static PlayerCampView Camp(Transform parent)
        {
            var campObject = Child("Camp", parent);
            campObject.transform.localPosition = new Vector3(0, 0, -5);
            var camp = campObject.AddComponent<PlayerCampView>();
            var trigger = campObject.AddComponent<TriggerEventsSender>();
            var collider = campObject.AddComponent<BoxCollider>();
            collider.isTrigger = true;
            collider.size = new Vector3(4, 2, 4);
            EngineHost.SetField(camp, "hitpointsBar", HitpointsBar("CampHitpoints", campObject.transform));
            EngineHost.SetField(camp, "fillProgress", Child("CampFill", campObject.transform).AddComponent<Image>());
            EngineHost.SetField(camp, "triggerEventsSenders", new List<TriggerEventsSender> { trigger });
            EngineHost.SetField(camp, "towerPoints", new List<Transform>());
            EngineHost.SetField(camp, "payTarget", Child("PayTarget", campObject.transform).transform);
            var visual = Child("CampVisual", campObject.transform).transform;
            EngineHost.SetField(camp, "damageAnimTransform", visual);
            EngineHost.SetField(camp, "campVisual", visual);
            EngineHost.SetField(camp, "coinsText", Child("CampCoins", campObject.transform).AddComponent<TextMeshPro>());
            EngineHost.SetField(camp, "levelText", Child("CampLevel", campObject.transform).AddComponent<TextMeshPro>());
            EngineHost.SetField(camp, "repairIcon", Hidden("RepairIcon", campObject.transform));
            EngineHost.SetField(camp, "upgradeIcon", Hidden("UpgradeIcon", campObject.transform));
            EngineHost.SetField(camp, "healFx", Child("HealFx", campObject.transform).AddComponent<ParticleSystem>());
            EngineHost.SetField(camp, "upgradeFxs", new List<ParticleSystem>());
            EngineHost.SetField(camp, "upgradeTriggerTransform", Child("UpgradeTrigger", campObject.transform).transform);
            EngineHost.SetField(camp, "selectHeroesPopup", Hidden("SelectHeroesPopup", campObject.transform));
            EngineHost.SetField(camp, "spawnedCampDataView", new List<CampStatsDataView>());
            EngineHost.SetField(camp, "campStatsInfo", new CampStatsInfoList());
            EngineHost.SetField(camp, "pointShowingTime", 0.3f);
            EngineHost.SetField(camp, "textScalingTime", 0.2f);
            EngineHost.SetField(camp, "damageScalingTime", 0.1f);
            EngineHost.SetField(camp, "damageScalingAmount", 1.1f);
            EngineHost.SetField(camp, "payDelayTime", 0.5f);
            return camp;
        }

        static PlayerCharacterView Hero(Transform parent)
        {
            var heroObject = Child("Hero", parent);
            heroObject.tag = "Player";
            heroObject.layer = 9;
            var hero = heroObject.AddComponent<PlayerCharacterView>();
            var body = heroObject.AddComponent<Rigidbody>();
            body.isKinematic = true;
            heroObject.AddComponent<CapsuleCollider>();
            var trigger = heroObject.AddComponent<TriggerEventsSender>();
            var range = Child("AttackRange", heroObject.transform);
            var rangeCollider = range.AddComponent<SphereCollider>();
            rangeCollider.isTrigger = true;
            rangeCollider.radius = 10;
            var bodyObject = Child("Body", heroObject.transform);
            EngineHost.SetField(hero, "playerRigidbody", body);
            EngineHost.SetField(hero, "animator", bodyObject.AddComponent<PlayerCharacterAnimator>());
            bodyObject.AddComponent<Animator>();
            EngineHost.SetField(hero, "playerBody", bodyObject.transform);
            EngineHost.SetField(hero, "payPoint", Child("PayPoint", heroObject.transform).transform);
            var head = Child("Head", heroObject.transform);
            head.transform.localPosition = new Vector3(0, 2, 0);
            EngineHost.SetField(hero, "lookAtPoint", head.transform);
            EngineHost.SetField(hero, "triggerEventsSender", trigger);
            EngineHost.SetField(hero, "hitpointsBar", HitpointsBar("HeroHitpoints", heroObject.transform));
            EngineHost.SetField(hero, "levelObjectsContainer", Child("LevelObjects", heroObject.transform).transform);
            EngineHost.SetField(hero, "attackRangeObject", range.transform);
            EngineHost.SetField(hero, "rangeCollider", rangeCollider);
            EngineHost.SetField(hero, "playerRenderer", bodyObject.AddComponent<MeshRenderer>());
            EngineHost.SetField(hero, "weaponParentTransforms", new List<Transform> { Child("WeaponParent", heroObject.transform).transform });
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
            point.AddComponent<TowerPointView>();
            point.AddComponent<TriggerEventsSender>();
            point.AddComponent<SphereCollider>().isTrigger = true;
            return point;
        }

        static EnemiesStateView EnemiesState(Transform root)
        {
            var stateObject = Child("EnemiesState", root);
            stateObject.transform.position = new Vector3(0, 0, 30);
            var state = stateObject.AddComponent<EnemiesStateView>();

            var attackPoint = Child("AttackPoint", stateObject.transform);
            attackPoint.transform.position = new Vector3(0, 0, 15);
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
            attackPosition.position = new Vector3(0, 0, 25);
            var attacking = Child("AttackingEnemies", stateObject.transform).transform;
            var defence = Child("DefenceEnemies", stateObject.transform).transform;
            Enemy<EnemyView>("Enemy1", attacking, new Vector3(-2, 0, 28), EnemyType.Default);
            Enemy<EnemyView>("Enemy2", attacking, new Vector3(0, 0, 28), EnemyType.Default);
            Enemy<EnemyView>("Enemy3", attacking, new Vector3(2, 0, 28), EnemyType.Default);
            var spider = Enemy<SpiderEnemyView>("Spider1", attacking, new Vector3(0, 0, 32), EnemyType.Spider_Lvl_1);
            EngineHost.SetField(spider, "spawnOnDeadCount", new Vector2Int(2, 2));
            EngineHost.SetField(spider, "spawnType", EnemyType.Default);
            EngineHost.SetField(spider, "spawnRadius", 2f);

            var waves = new List<GameObject> { Child("Wave1", stateObject.transform), Child("Wave2", stateObject.transform) };
            EngineHost.SetField(state, "id", "EnemiesState1");
            EngineHost.SetField(state, "order", 1);
            EngineHost.SetField(state, "winRewardAmount", 100);
            EngineHost.SetField(state, "stateRenderer", stateObject.AddComponent<MeshRenderer>());
            EngineHost.SetField(state, "stateTransform", stateObject.transform);
            EngineHost.SetField(state, "flag", Child("Flag", stateObject.transform).AddComponent<StateFlag>());
            EngineHost.SetField(state, "propsContainer", Child("StateProps", stateObject.transform).transform);
            EngineHost.SetField(state, "attackWaveObjects", waves);
            EngineHost.SetField(state, "attackGates", Child("AttackGates", stateObject.transform).transform);
            EngineHost.SetField(state, "attackPosition", attackPosition);
            EngineHost.SetField(state, "firstWaveContainer", waves[0].transform);
            EngineHost.SetField(state, "attackingEnemiesContainer", attacking);
            EngineHost.SetField(state, "defenceEnemiesContainer", defence);
            EngineHost.SetField(state, "campTowerPointType", Prefabs.CampTowerPoint_Default);
            EngineHost.SetField(state, "towerPoints", new List<GameObject>());
            EngineHost.SetField(state, "winHidingObjects", new List<GameObject>());
            EngineHost.SetField(state, "winShowingObjects", new List<GameObject>());
            EngineHost.SetField(state, "attackRange", 20f);
            EngineHost.SetField(state, "minMaxSplineOffset", new Vector2(-1, 1));
            EngineHost.SetField(state, "gatesMovingOffsetY", 2f);
            EngineHost.SetField(state, "gatesMovingTime", 0.5f);
            return state;
        }

        /// <summary>An enemy: its body, an animator and a hit points bar.</summary>
        static T Enemy<T>(string name, Transform parent, Vector3 position, EnemyType type) where T : BaseEnemyView
        {
            var enemyObject = Child(name, parent);
            enemyObject.transform.position = position;
            var renderer = EnemyBody(enemyObject);
            var view = enemyObject.AddComponent<T>();
            EnemyFields(view, enemyObject, renderer, type);
            return view;
        }

        /// <summary>The enemy's live physics body on its root (layer Enemies), its look on the Body child (child 0).</summary>
        static Renderer EnemyBody(GameObject enemyObject)
        {
            enemyObject.layer = 8;
            enemyObject.AddComponent<Rigidbody>();
            enemyObject.AddComponent<CapsuleCollider>();
            var renderer = Child("Body", enemyObject.transform).AddComponent<MeshRenderer>();
            renderer.material = new Material { color = Color.green };
            return renderer;
        }

        static void EnemyFields(BaseEnemyView view, GameObject enemyObject, Renderer renderer, EnemyType type)
        {
            EngineHost.SetField(view, "type", type);
            EngineHost.SetField(view, "hitPoints", type == EnemyType.Default ? 30f : 60f);
            EngineHost.SetField(view, "xpPoints", type == EnemyType.Default ? 5f : 12f);
            EngineHost.SetField(view, "damageAmount", 10f);
            EngineHost.SetField(view, "damageHitRadius", 1f);
            EngineHost.SetField(view, "rewardAmount", type == EnemyType.Default ? 3 : 8);
            EngineHost.SetField(view, "attackDistance", 2f);
            EngineHost.SetField(view, "playerAttackDamage", 5f);
            EngineHost.SetField(view, "minMaxMovingSpeed", new Vector2(2, 3));
            EngineHost.SetField(view, "unfollowDistance", 12f);
            EngineHost.SetField(view, "hitpointsBar", HitpointsBar("Hitpoints", enemyObject.transform));
            EngineHost.SetField(view, "animator", enemyObject.AddComponent<Animator>());
            EngineHost.SetField(view, "meshRenderer", renderer);
            EngineHost.SetField(view, "deadMaterial", new Material { color = Color.gray });
            EngineHost.SetField(view, "damageEffectContainer", Child("Effects", enemyObject.transform).transform);
            EngineHost.SetField(view, "lookAtPoint", Child("LookAtPoint", enemyObject.transform).transform);
            EngineHost.SetField(view, "coloringTime", 0.1f);
        }

        static PoolEntity EnemyPrefab()
        {
            var prefab = EngineHost.Prefab("PooledEnemy", p =>
            {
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
            EngineHost.SetField(bar, "progressBar", barObject.AddComponent<Slider>());
            EngineHost.SetField(bar, "progressImage", Child("Fill", barObject.transform).AddComponent<Image>());
            EngineHost.SetField(bar, "stagesGradient", new Gradient());
            return bar;
        }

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
                w.Levels = new List<WeaponLevelInfo>
                {
                    WeaponLevel(50, 10), WeaponLevel(120, 15), WeaponLevel(300, 22),
                };
            });
        }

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
            foreach (PooledFxType type in System.Enum.GetValues(typeof(PooledFxType)))
                Register(type.GetPath(), p => Fx(p.AddComponent<EarnCoinFx>()));
            foreach (ShootFxType type in System.Enum.GetValues(typeof(ShootFxType)))
                Register(type.GetPath(), p => Fx(p.AddComponent<ShootFx>()));
            Register("Weapons/" + WeaponType.Pistol, p =>
                EngineHost.SetField(p.AddComponent<BaseWeapon>(), "startPoint", Child("StartPoint", p.transform).transform));
            Register(Prefabs.CurrencyGold.GetPath(), p => p.AddComponent<MeshRenderer>());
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
            Register(Prefabs.FloatingTextPrefab.GetPath(), p =>
            {
                var floating = p.AddComponent<FloatingText>();
                EngineHost.SetField(floating, "text", p.AddComponent<TextMeshPro>());
                EngineHost.SetField(floating, "risingHeight", 1f);
                EngineHost.SetField(floating, "risingTime", 0.5f);
                EngineHost.SetField(floating, "hidingTime", 0.2f);
            });
            foreach (var fxPrefab in new[] { Prefabs.TowerUpgradeFx, Prefabs.ExplosionFx, Prefabs.PlayerLevelUpFx, Prefabs.FxEnemyInvisFx, Prefabs.FxPortal })
                Register(fxPrefab.GetPath(), p => p.AddComponent<ParticleSystem>());
            Register(Prefabs.TowerPoint.GetPath(), p => p.AddComponent<TowerPointView>());
            Register(Prefabs.CampTowerPoint_Default.GetPath(), p => p.AddComponent<TowerPointView>());
        }

        static void Fx(BaseFx fx)
        {
            EngineHost.SetField(fx, "mainParticleSystem", fx.gameObject.AddComponent<ParticleSystem>());
            EngineHost.SetField(fx, "isParticleFx", true);
            EngineHost.SetField(fx, "playTime", 0.5f);
        }

        static void Register(string path, System.Action<GameObject> build)
        {
            EngineHost.RegisterResource(path, EngineHost.Prefab(path.Substring(path.LastIndexOf('/') + 1), build));
        }

        static T ButtonView<T>(string name, Transform parent, string label) where T : BaseButtonView
        {
            var buttonObject = Child(name, parent);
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
            EngineHost.SetField(view, "textFormat", "Coins {0}");
        }

        static TextMeshProUGUI Text(string name, Transform parent, string value)
        {
            var text = Child(name, parent).AddComponent<TextMeshProUGUI>();
            text.text = value;
            return text;
        }

        static GameObject Hidden(string name, Transform parent)
        {
            var child = Child(name, parent);
            child.SetActive(false);
            return child;
        }

        static GameObject Child(string name, Transform parent)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent, false);
            return child;
        }
    }
}
