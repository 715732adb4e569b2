// A level plays (003): the play button starts the level, the hero is dragged onto the attack point and captures it,
// the waves of the state's enemies come for the camp, the hero and the towers shoot them, the dead pay XP and coins,
// and the hero picks the coins up.
using System;
using System.Collections.Generic;
using System.IO;
using Host;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the first level through the host's scene: most tests reset the host, load the scene, wait
/// out the intro, press Play, then place units with Put and advance simulated time with
/// EngineHost.Step. Results are checked through signals taken from the context's injection binder,
/// scene objects found by name and private fields read by reflection, with listeners always added
/// before the action they count. The hero is usually parked at (-30, 0), which keeps it out of the
/// numbers being checked, as the exact hit-point results show. Enemy1 starts with 30 hit points,
/// which several expected values depend on.
/// </summary>
[Collection("Engine")]
public class LevelPlayTests : GameTest
{
    /// <summary>
    /// Reaches the battle screen the way a player does, asserting the Play click so a test never
    /// carries on from the menu.
    /// </summary>
    static void StartLevel()
    {
        EngineHost.Reset();
        HostScene.Load();
        EngineHost.Step(2.5f); // the loading screen ends the intro
        Assert.True(EngineHost.Click("PlayButton"));
        EngineHost.Frame();
    }

    static PlayerCharacterView Hero => UnityEngine.Object.FindObjectOfType<PlayerCharacterView>();

    static BaseEnemyView Enemy(string name) => GameObject.Find(name).GetComponent<BaseEnemyView>();

    static void Put(Component unit, float x, float z) => unit.transform.position = new Vector3(x, 0, z);

    /// <summary>The hero away from the waves, and a soldier of 10000 hit points 7 m ahead of it, in play.</summary>
    static BaseEnemyView ToughEnemyBesideTheHero()
    {
        Put(Hero, 20, 0);
        var enemy = Enemy("Enemy1");
        Put(enemy, 20, 7);
        // Written before Init so the enemy enters play with the raised value; the bullet test uses
        // the same order for its 100 hit points.
        EngineHost.SetField(enemy, "hitPoints", 10000f);
        enemy.Init();
        return enemy;
    }

    /// <summary>The hero walks onto the attack point (typed as the host's user drags) and stays until it is captured.</summary>
    static void CaptureAttackPoint()
    {
        Program.Run("drag 200 100 200 400 3");
        EngineHost.Step(1.5f);
    }

    [Fact]
    public void PlayStartsTheLevelOnTheBattleScreen()
    {
        // The intro is not waited out here: one frame is enough to read the menu's level label,
        // and Play already takes the click.
        EngineHost.Reset();
        HostScene.Load();
        EngineHost.Frame();
        Assert.Equal("Level 1", Text("LevelNumber"));

        Assert.True(EngineHost.Click("PlayButton"));
        EngineHost.Frame();

        Assert.NotNull(GameObject.Find("PlayScreen"));
        Assert.Null(GameObject.Find("MenuScreen"));
        Assert.Equal(StatesManager.MapState.Playing, Get<StatesManager>().CurrentMapState);
        Assert.DoesNotContain(StatesManager.State.MainMenu, Get<StatesManager>().CurrentState);
    }

    [Fact]
    public void DraggingTheHeroOntoTheAttackPointStartsTheAttack()
    {
        StartLevel();
        int attacks = 0;
        Get<StartAttackSignal>().AddListener(() => attacks++);

        Program.Run("drag 200 100 200 400 3");
        // Right after the drag the hero stands 13 to 16 m up the field on the x = 0 line (checked
        // to one decimal place), before any capture time has passed.
        Assert.InRange(Hero.transform.position.z, 13f, 16f);
        Assert.Equal(0f, Hero.transform.position.x, 1);
        EngineHost.Step(1.5f);

        // Exactly one attack starts, the attack point object is removed, and the battle screen
        // shows the first enemy state at the first of its two waves.
        Assert.Equal(1, attacks);
        Assert.Null(GameObject.Find("AttackPoint"));
        Assert.Equal("EnemiesState1", Text("StateName"));
        Assert.Equal("Wave 1/2", Text("WaveNumber"));
    }

    [Fact]
    public void TheWavesComeOneAfterAnotherAndTheBarFollowsThem()
    {
        StartLevel();
        var waves = new List<int>();
        int spawned = 0, finished = 0, attackFinished = 0;
        Get<WaveStartedSignal>().AddListener((delay, count) => waves.Add(count));
        Get<WaveEnemySpawnedSignal>().AddListener(() => spawned++);
        Get<WaveFinishedSignal>().AddListener(() => finished++);
        Get<AttackFinishedSignal>().AddListener(() => attackFinished++);
        Put(Hero, -30, 0);
        // Dispatching the signal directly starts the attack without the drag and capture.
        Get<StartAttackSignal>().Dispatch();
        EngineHost.Step(2.5f);

        // The first wave holds 2 enemies: both are spawned, Enemy1 is already heading for the
        // camp, and Enemy3, which belongs to the next wave, is not; StagePoints holds two children
        // while they live.
        Assert.Equal(new List<int> { 2 }, waves);
        Assert.Equal(2, spawned);
        Assert.True(Enemy("Enemy1").IsAttackingCamp);
        Assert.False(Enemy("Enemy3").IsAttackingCamp);
        Assert.Equal(2, GameObject.Find("StagePoints").transform.childCount);

        Enemy("Enemy1").ApplyDamage(100, null, DamageSourceType.Player);
        EngineHost.Step(0.5f);
        // One of the wave's two enemies dead puts the progress bar at 1 / 2 = 0.5.
        Assert.Equal(0.5f, GameObject.Find("WavesProgress").GetComponent<UnityEngine.UI.Slider>().value, 2);
        Enemy("Enemy2").ApplyDamage(100, null, DamageSourceType.Player);
        EngineHost.Step(2.5f);

        // Killing the second starts wave 2 with 3 enemies, counts one finished wave and sets the
        // bar back to 0.
        Assert.Equal(new List<int> { 2, 3 }, waves);
        Assert.Equal(1, finished);
        Assert.Equal("Wave 2/2", Text("WaveNumber"));
        Assert.Equal(0f, GameObject.Find("WavesProgress").GetComponent<UnityEngine.UI.Slider>().value);

        Enemy("Enemy3").ApplyDamage(100, null, DamageSourceType.Player);
        Enemy("Plane1").ApplyDamage(100, null, DamageSourceType.Player);
        // Emptying the pool here means the loop below visits only the brood the spider lets out
        // when it dies.
        Get<EnemiesPool>().Enemies.Clear();
        Enemy("Spider1").ApplyDamage(100, null, DamageSourceType.Player);
        foreach (var brood in Get<EnemiesPool>().Enemies) brood.ApplyDamage(100, null, DamageSourceType.Player);
        EngineHost.Frame();

        Assert.Equal(2, finished);
        Assert.True(attackFinished > 0);
        // With wave 2 and the brood dead, the second wave finishes, the attack reports finished
        // and no stage points remain.
        Assert.Equal(0, GameObject.Find("StagePoints").transform.childCount);

        // with no ordinary enemy left, the boss comes out and sets off for the camp
        EngineHost.Step(1.5f);
        // Once the last wave is cleared, the boss is on its way to the camp within 1.5 s.
        Assert.True(Enemy("Boss1").IsAttackingCamp);
    }

    [Theory]
    [InlineData(0f)]
    [InlineData(12f)] // the camp point and the enemy on high ground
    public void EnemiesGoForTheCampHitItAreKnockedBackAndStayToBeKilled(float height)
    {
        StartLevel();
        float campDamage = 0;
        Get<OnPlayerCampAttackedSignal>().AddListener(damage => campDamage += damage);
        var camp = GameObject.Find("Camp").GetComponent<PlayerCampView>();
        float campHitPoints = camp.HealthData.CurrentHealth;
        Put(Hero, -30, 0);
        var enemy = Enemy("Enemy1");
        // With height 12 the enemy and the camp point are raised by the same amount, so the walk
        // and the knock-back happen on the raised level.
        enemy.transform.position = new Vector3(0, height, 2);
        var campPoint = camp.transform.position + Vector3.up * height;

        enemy.StartAttackCamp(campPoint, 0, 0, false);
        EngineHost.Step(3.5f); // 0.5 s fade-in, up to 2.5 s walk at the slowest speed, the 0.2 s knock

        // One hit of 4 lands within the 3.5 s, and the camp's health falls by the same 4.
        Assert.Equal(4f, campDamage);
        Assert.Equal(campHitPoints - 4, camp.HealthData.CurrentHealth);
        // knocked back from the camp point past its attack distance, still in play
        Assert.InRange(Vector3.Distance(enemy.transform.position, campPoint), 2.5f, 3.5f);
        // Still in play after the knock, the enemy can be killed, and its death pays 5 XP on top
        // of the starting 0.
        enemy.ApplyDamage(1000, null, DamageSourceType.Player);
        EngineHost.Frame();
        Assert.True(enemy.IsDead);
        Assert.Equal(5f, Get<DataManager>().PlayerData.Xp);
    }

    [Fact]
    public void AnEnemyNearTheHeroChasesAndHitsIt()
    {
        StartLevel();
        float heroDamage = 0;
        Get<OnPlayerAttackedSignal>().AddListener(damage => heroDamage += damage);
        var enemy = ToughEnemyBesideTheHero();

        // Four seconds give the enemy time to cover the 7 m and strike at least once.
        EngineHost.Step(4);

        Assert.Contains(enemy, Hero.EnemiesInAttackRange);
        Assert.True(heroDamage >= 4);
        // The hero starts from 100 hit points, and its private currentHitPoints must have fallen
        // by exactly the damage the signal reported.
        Assert.Equal(100 - heroDamage, EngineHost.GetField<float>(Hero, "currentHitPoints"));
    }

    [Fact]
    public void TheHerosPullTowardAnEnemyEndsWithItsDeath()
    {
        StartLevel();
        var enemy = ToughEnemyBesideTheHero();
        EngineHost.Step(0.2f);

        // The kill comes from a tower-type source, not from the hero.
        enemy.ApplyDamage(100000, null, DamageSourceType.Tower);
        EngineHost.Step(0.2f);
        // The position is sampled 0.2 s after the death and must stay put, to two decimals, over
        // the next 2 s.
        var stop = Hero.transform.position;
        EngineHost.Step(2);

        Assert.Equal(0f, Vector3.Distance(stop, Hero.transform.position), 2);
    }

    [Fact]
    public void FrostStunAndBurningActOnAnEnemy()
    {
        StartLevel();
        var enemy = Enemy("Enemy1");
        var follower = enemy.GetComponent<Dreamteck.Splines.SplineFollower>();
        Put(Hero, -30, 0);
        enemy.StartAttackCamp(new Vector3(0, 0, -5), 0, 0, false);
        EngineHost.Step(1);
        float speed = follower.followSpeed;

        enemy.ApplyEffect(DamageEffectType.Slowing, 1, 0.5f);
        EngineHost.Frame();
        // Slowing by 1 lowers the spline follower's speed by exactly 1.
        Assert.Equal(speed - 1, follower.followSpeed, 3);
        enemy.ApplyEffect(DamageEffectType.Stun, 0, 0.5f);
        EngineHost.Frame();
        // Stun zeroes both the spline follower and the Animator; 0.6 s outlasts the 0.5 s stun and
        // the slowing, and the original speed returns.
        Assert.Equal(0f, follower.followSpeed);
        Assert.Equal(0f, enemy.GetComponent<Animator>().speed);
        EngineHost.Step(0.6f);
        Assert.Equal(speed, follower.followSpeed, 3);

        enemy.BurningDuration = 1;
        enemy.BurningTakeDamage = 10;
        EngineHost.Step(1.5f);
        // From Enemy1's 30 hit points (1000 damage leaves -970 in the last test), the one-second
        // burn at 10 leaves 20, compared after rounding to whole points, and the burn clears its
        // own duration.
        Assert.Equal(20f, EngineHost.GetField<float>(enemy, "currentHitPoints"), 0);
        Assert.Equal(0f, enemy.BurningDuration);

        // a second burn while the first still burns takes its place: one burn ticks at a time
        enemy.ApplyEffect(DamageEffectType.Burning, 0, 2);
        EngineHost.Step(1.1f);
        float hitPoints = EngineHost.GetField<float>(enemy, "currentHitPoints");
        enemy.ApplyEffect(DamageEffectType.Burning, 0, 2);
        EngineHost.Step(0.7f); // its tick at once and three more
        Assert.Equal(4 * 4f / 6, hitPoints - EngineHost.GetField<float>(enemy, "currentHitPoints"), 3);
    }

    [Fact]
    public void TheHeroShootsPooledBulletsThatHitWithTheDamageFxAndGoBack()
    {
        StartLevel();
        var fx = new List<PooledFxType>();
        Get<SpawnDamageFxSignal>().AddListener(model => fx.Add(model.FxType));
        Put(Hero, 20, 0);
        var enemy = Enemy("Enemy1");
        Put(enemy, 20, 9);
        // The enemy deals no damage and has 100 hit points, so the hero survives and several of
        // its hits fit within the count.
        EngineHost.SetField(enemy, "damageAmount", 0f);
        EngineHost.SetField(enemy, "hitPoints", 100f);
        enemy.Init();

        EngineHost.Step(1.2f);

        float hitPoints = EngineHost.GetField<float>(enemy, "currentHitPoints");
        // Within 1.2 s the hero lands 1 to 4 hits, and the remainder check shows each one takes a
        // whole 10.
        Assert.InRange(hitPoints, 60f, 90f);
        Assert.Equal(0f, hitPoints % 10);
        Assert.Contains(PooledFxType.EnemyHitExplosionFx, fx);
        var bullets = GameObject.Find("Bullets").GetComponentsInChildren<BulletView>(true);
        // Only one BulletView exists under Bullets and it is inactive, so one pooled bullet served
        // every shot and went back to the pool.
        Assert.Single(bullets);
        Assert.False(bullets[0].gameObject.activeSelf);
        Assert.Equal(1, Get<BulletsPool>().Pools[BulletType.DefaultBullet].CountInactive);
    }

    [Fact]
    public void ATowerAimsAtAnEnemyInRangeAndKillsIt()
    {
        StartLevel();
        Get<CurrencyManager>().AddCurrency(CurrencyType.Coins, 0);
        Put(Hero, -4, 2);
        EngineHost.Step(0.5f);
        Put(Hero, -30, 0);
        // The hero stands at (-4, 2) for half a second and then leaves; from then on the test
        // expects a TowerView under TowerPoint1 and leaves the shooting to it.
        var tower = GameObject.Find("TowerPoint1").GetComponentInChildren<TowerView>();
        Assert.NotNull(tower);
        var enemy = Enemy("Enemy1");
        int deaths = 0;
        Get<EnemyDeadSignal>().AddListener(dead => deaths++);

        Put(enemy, -4, 8);
        EngineHost.Step(0.2f);
        // An enemy at (-4, 8) enters the tower's range within 0.2 s; within 5 s it dies, once, and
        // the range list is empty again.
        Assert.Contains(enemy, tower.EnemiesInAttackRange);
        EngineHost.Step(5);

        Assert.True(enemy.IsDead);
        Assert.Equal(1, deaths);
        Assert.Empty(tower.EnemiesInAttackRange);
    }

    [Fact]
    public void ATowerFiresOnlyWhenItsGunPointsAtTheTarget()
    {
        StartLevel();
        Put(Hero, -4, 2);
        EngineHost.Step(0.5f);
        Put(Hero, -30, 0);
        var tower = GameObject.Find("TowerPoint1").GetComponentInChildren<TowerView>();
        int shots = 0;
        Get<SpawnBulletSignal>().AddListener(model => shots++);
        // With aiming speed 0 and the gun fixed at the identity rotation, the gun cannot turn
        // toward the enemy and two seconds pass without a shot; at speed 10 it turns and fires.
        EngineHost.SetField(tower, "aimingSpeed", 0f);
        tower.transform.Find("Gun").rotation = Quaternion.identity;
        var enemy = Enemy("Enemy1");

        Put(enemy, -10, 2); // 90 degrees to the gun's left
        EngineHost.Step(2);
        Assert.Equal(0, shots);

        EngineHost.SetField(tower, "aimingSpeed", 10f);
        EngineHost.Step(2);
        Assert.True(shots > 0);
    }

    [Fact]
    public void ADeadEnemyDiesOncePaysXpAndDropsCoinsTheHeroCollects()
    {
        StartLevel();
        int deaths = 0;
        Get<EnemyDeadSignal>().AddListener(dead => deaths++);
        Put(Hero, -30, 0);
        var enemy = Enemy("Enemy1");
        Put(enemy, 10, 0);

        enemy.ApplyDamage(20, null, DamageSourceType.Tower);
        Assert.False(enemy.IsDead);
        // From 30 hit points the first 20 leaves 10 and the second kills; the third 20 and the
        // bullet hit strike a dead enemy and must not add a second death, more XP or more coins.
        enemy.ApplyDamage(20, null, DamageSourceType.Tower);
        enemy.ApplyDamage(20, null, DamageSourceType.Tower);
        enemy.OnTriggerBulletHit(20, DamageSourceType.Player, enemy, Vector3.zero, DamageEffectType.None, 0, 0);
        EngineHost.Frame();

        Assert.True(enemy.IsDead);
        Assert.Equal(1, deaths);
        Assert.Equal(5f, Get<DataManager>().PlayerData.Xp);
        Assert.Equal("XP 5", Text("BattleXpLabel"));
        Assert.NotNull(GameObject.Find("FloatingText(Clone)"));
        var container = GameObject.Find("Currencies").GetComponentInChildren<CurrencyContainerView>();
        // The drop is one container worth 3 coins, and the label stays at 100 until the hero picks
        // it up.
        Assert.Equal(3, container.CurrencyAmount);
        Assert.Equal("Coins 100", Text("BattleCoinsLabel"));

        EngineHost.Step(0.5f);
        // Standing on the drop for 3 s collects it: gold is 100 + 3 = 103, and the container is
        // destroyed, which Unity's overloaded == reports as null.
        Put(Hero, 10, 0);
        EngineHost.Step(3);

        Assert.Equal(103, Get<CurrencyManager>().Gold);
        Assert.Equal("Coins 103", Text("BattleCoinsLabel"));
        Assert.True(container == null);
    }

    [Fact]
    public void CoinsPickedUpOneAfterAnotherLeaveTheHeroItsSize()
    {
        StartLevel();
        Put(Hero, -30, 0);
        for (int i = 0; i < 6; i++)
        {
            // Six drops of 3 land at the hero's own position 0.05 s apart, so the pickups overlap;
            // gold ends at 100 + 6 × 3 = 118 and the hero's scale is back to 1.
            Get<SpawnCurrencySignal>().Dispatch(new SpawnCurrencyModel(3, Hero.transform.position));
            EngineHost.Step(0.05f);
        }
        EngineHost.Step(3);

        Assert.Equal(118, Get<CurrencyManager>().Gold);
        Assert.Equal(1f, Hero.transform.localScale.x, 3);
    }

    [Fact]
    public void ASpiderLetsItsBroodOutFromThePoolOrThePrefab()
    {
        StartLevel();
        Put(Hero, -30, 0);
        var pool = Get<EnemiesPool>();

        Enemy("Spider1").ApplyDamage(1000, null, DamageSourceType.Tower);
        EngineHost.Frame();

        // The spider's death adds two brood to the pool, each initialised within 0.5 m of (2, 0,
        // 32).
        Assert.Equal(2, pool.Enemies.Count);
        Assert.All(pool.Enemies, brood => Assert.True(brood.IsInited && Vector3.Distance(brood.Transform.position, new Vector3(2, 0, 32)) < 0.5f));
        var first = (BaseEnemyView)pool.Enemies[0];
        // After one brood is reset, spawning a default enemy reuses that instance: the pool stays
        // at 2 and it is initialised again at z = 25.
        first.Reset();
        Get<SpawnEnemySignal>().Dispatch(new SpawnEnemyModel(EnemyType.Default, new Vector3(0, 0, 25), Vector3.zero, true, Owner.BOT, 0, 1));
        EngineHost.Frame();

        Assert.Equal(2, pool.Enemies.Count);
        Assert.True(first.IsInited);
        Assert.Equal(25f, first.transform.position.z, 1);
    }

    [Fact]
    public void APlaneCirclesOverTheCampBombsItAndFallsToTheHeroPayingXp()
    {
        StartLevel();
        float campDamage = 0;
        int bombs = 0, deaths = 0;
        Get<OnPlayerCampAttackedSignal>().AddListener(damage => campDamage += damage);
        Get<SpawnBulletSignal>().AddListener(model => bombs += model.BulletPrefab == BulletType.PlaneBomb_0 ? 1 : 0);
        Get<EnemyDeadSignal>().AddListener(dead => deaths++);
        var camp = GameObject.Find("Camp").transform.position;
        var plane = Enemy("Plane1");
        Put(Hero, -30, 0);
        // A fixed flying speed of 3 makes the climb, flight and bomb timing described below
        // repeatable.
        EngineHost.SetField(plane, "minMaxFlyingSpeed", new Vector2(3, 3));
        Put(plane, 0, -1);

        plane.StartAttackCamp(camp, 0, 0, false);
        EngineHost.Step(6); // climbs 8-8.5 m, flies 4 m, bombs; the bomb falls 1.5 s

        // One bomb has fallen, dealt the camp 4, and the plane flies at 8 to 8.5 m.
        Assert.Equal(1, bombs);
        Assert.Equal(4f, campDamage);
        Assert.InRange(plane.transform.position.y, 8f, 8.5f);
        Assert.False(GameObject.Find("Bullets").GetComponentInChildren<BulletView>(true).gameObject.activeSelf); // the bomb fell and went back
        Put(Hero, camp.x + 2.5f, camp.z); // under the plane's circle, beside the camp
        EngineHost.Step(10);

        Assert.True(plane.IsDead);
        Assert.Equal(1, deaths);
        // The plane dies with the hero standing beside the camp; XP 12 comes from it alone, and
        // the camp takes 4 for each bomb dropped.
        Assert.Equal(12f, Get<DataManager>().PlayerData.Xp);
        Assert.Equal(4f * bombs, campDamage);
        EngineHost.Step(1);
        // One more second brings the dead plane down to the ground.
        Assert.Equal(0f, plane.transform.position.y, 2);
    }

    [Fact]
    public void APlaneResetWhileCirclingDropsNoMoreBombs()
    {
        StartLevel();
        int bombs = 0;
        Get<SpawnBulletSignal>().AddListener(model => bombs += model.BulletPrefab == BulletType.PlaneBomb_0 ? 1 : 0);
        var plane = Enemy("Plane1");
        Put(Hero, -30, 0);
        EngineHost.SetField(plane, "minMaxFlyingSpeed", new Vector2(3, 3));
        Put(plane, 0, -1);
        plane.StartAttackCamp(GameObject.Find("Camp").transform.position, 0, 0, false);
        EngineHost.Step(6);
        Assert.Equal(1, bombs);

        // Clearing the enemies state resets the circling plane, and a full minute later no further
        // bomb has been dispatched.
        Get<EnemiesStateView>().Clear();
        EngineHost.Step(60);

        Assert.Equal(1, bombs);
    }

    [Fact]
    public void ABulletFollowsItsTargetAndASplashBulletHitsItsTargetToo()
    {
        StartLevel();
        Put(Hero, -30, 0);
        var enemy = Enemy("Enemy1");
        Put(enemy, 10, 10);
        var firePoint = new GameObject("FirePoint").transform;
        firePoint.position = new Vector3(10, 0, 0);
        var shot = new SpawnBulletModel { FirePosition = firePoint, TargetEnemy = enemy, CustomDamage = 10, BulletPrefab = BulletType.DefaultBullet };

        Get<SpawnBulletSignal>().Dispatch(shot);
        EngineHost.Frame();
        // The target moves 3 m after the shot; the bullet still reaches it, and its 10 damage
        // leaves 30 - 10 = 20.
        Put(enemy, 13, 10); // the target moves on
        EngineHost.Step(1);
        Assert.Equal(20f, EngineHost.GetField<float>(enemy, "currentHitPoints"));

        Get<SpawnBulletSignal>().Dispatch(shot);
        // The pooled bullet, taken again, gets a 2 m splash radius after dispatch; the target
        // still takes the direct 10, leaving 10, and the one bullet is back in the pool.
        EngineHost.SetField(GameObject.Find("Bullets").GetComponentInChildren<BulletView>(), "splashRadius", 2f);
        EngineHost.Step(1);
        Assert.Equal(10f, EngineHost.GetField<float>(enemy, "currentHitPoints"));
        Assert.Equal(1, Get<BulletsPool>().Pools[BulletType.DefaultBullet].CountInactive);
    }

    [Fact]
    public void ABroodEnemyWithABoneThatHasNoColliderComesOutToBeShot()
    {
        StartLevel();
        Put(Hero, -30, 0);
        // A Rigidbody with no Collider is added to the body of the pooled enemy prefab before the
        // spider lets its brood out.
        Get<EnemyOptions>().Prefab.transform.Find("Body").gameObject.AddComponent<Rigidbody>(); // a ragdoll bone with no collider

        Enemy("Spider1").ApplyDamage(1000, null, DamageSourceType.Tower);
        EngineHost.Frame();
        // The hero moves beside the brood's point at (2, 0, 32) and must list both brood as in
        // attack range within 0.2 s.
        Put(Hero, 2, 30);
        EngineHost.Step(0.2f);

        Assert.Equal(2, Get<EnemiesPool>().Enemies.Count);
        Assert.All(Get<EnemiesPool>().Enemies, brood => Assert.Contains(brood, Hero.EnemiesInAttackRange)); // the hero finds them to shoot
    }

    [Fact]
    public void ABulletWhoseTargetDiedOnTheWayHarmsNothingAndGoesBack()
    {
        StartLevel();
        int deaths = 0;
        Get<EnemyDeadSignal>().AddListener(dead => deaths++);
        Put(Hero, -30, 0);
        var enemy = Enemy("Enemy1");
        Put(enemy, 10, 10);
        var firePoint = new GameObject("FirePoint").transform;
        firePoint.position = new Vector3(10, 0, 0);

        Get<SpawnBulletSignal>().Dispatch(new SpawnBulletModel { FirePosition = firePoint, TargetEnemy = enemy, CustomDamage = 10, BulletPrefab = BulletType.DefaultBullet });
        var bullet = GameObject.Find("Bullets").GetComponentInChildren<BulletView>();
        Assert.True(bullet.gameObject.activeSelf);
        // The target dies from 1000 damage while the bullet is still active; the bullet's 10 must
        // not land, leaving exactly 30 - 1000 = -970, and no second death is counted.
        enemy.ApplyDamage(1000, null, DamageSourceType.Tower);
        EngineHost.Step(1);

        Assert.Equal(1, deaths);
        Assert.Equal(-970f, EngineHost.GetField<float>(enemy, "currentHitPoints"));
        Assert.False(bullet.gameObject.activeSelf);
        // The bullet is deactivated and returned, leaving one inactive in the DefaultBullet pool.
        Assert.Equal(1, Get<BulletsPool>().Pools[BulletType.DefaultBullet].CountInactive);
    }
}
