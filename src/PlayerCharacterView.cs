/*
 * Drives the player's hero every physics step: it moves the hero along a direction vector, picks
 * the closest living enemy from a public range list that this code only reads, turns the body
 * toward that enemy, and fires bullets through a signal on a weapon cooldown. Init must run before
 * the first step, because it creates that list, reads the level-based stats, fills speed and
 * hitpoints, and builds the weapon. A hit lowers hitpoints and blinks the renderer. A lethal hit
 * marks the hero dead, records counters and analytics events, and shows a lose popup one second
 * later. Respawn clears the dead state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using RenteVio.HomaBelly;
using UnityEngine;

/// <summary>
/// Main class to control player position, direction and weapons
/// </summary>
public class PlayerCharacterView : BaseView, IPlayer
{
    /// <summary>
    /// List of references to enemies that can be attacked now
    /// </summary>
    public List<IEnemy> EnemiesInAttackRange { get; private set; }
    public Transform Transform => transform;
    public Transform PayPoint => payPoint;
    /// <summary>
    /// Set only by a lethal hit in ApplyDamage and cleared by Respawn; while true, FixedUpdate
    /// neither moves nor shoots.
    /// </summary>
    public bool IsDead { get; private set; }
    public bool IsImmortal { get; private set; }

    [Header("References")] [SerializeField]
    private Rigidbody playerRigidbody;

    [SerializeField] private PlayerCharacterAnimator animator;
    [SerializeField] private Transform playerBody;
    [SerializeField] private Transform payPoint;
    [SerializeField] private Transform lookAtPoint;
    [SerializeField] private TriggerEventsSender triggerEventsSender;
    [SerializeField] private HitpointsBar hitpointsBar;
    [SerializeField] private Transform levelObjectsContainer;
    [SerializeField] private Transform attackRangeObject;
    [SerializeField] private SphereCollider rangeCollider;
    [SerializeField] private Renderer playerRenderer;

    /// <summary>
    /// Only the first entry is used, as the parent for the weapon, so the list needs at least one
    /// transform.
    /// </summary>
    [Space] [SerializeField] private List<Transform> weaponParentTransforms;

    [Space] [SerializeField] private GameObject starterPackBackItemObject;
    [SerializeField] private GameObject defaultPackBackItemObject;

    [Header("Visual Options")] [SerializeField]
    private float lookAtPointDistance;

    /// <summary>
    /// Number of blink cycles after a non-lethal hit. Each cycle shows and then hides the renderer
    /// for fadingTime each, so 3 cycles at 0.1 take 0.6 seconds.
    /// </summary>
    [SerializeField] private int fadingsCount;
    [SerializeField] private float fadingTime;

    #region Options

    [Inject] public PlayerOptions Options { get; set; }
    [Inject] public StatsHelper StatsHelper { get; set; }
    [Inject] public PrefabsManager PrefabsManager { get; set; }
    [Inject] public DataManager DataManager { get; set; }
    [Inject] public EventsManager EventsManager { get; set; }
    [Inject] public IGameModel GameModel { get; set; }
    [Inject] public IAPManager IAPManager { get; set; }

    [Inject] public SpawnBulletSignal SpawnBulletSignal { get; set; }
    [Inject] public SpawnDamageFxSignal SpawnDamageFxSignal { get; set; }
    [Inject] public ShowStateLosePopupSignal ShowStateLosePopupSignal { get; set; }

    #endregion

    #region Default

    /// <summary>
    /// The enemy chosen by CheckAroundEnemies, or null; ProcessShoot fires only at this enemy.
    /// </summary>
    private IEnemy targetEnemy;
    private float currentSpeed;
    private float maxMovingSpeed;
    private float recoverySpeed;
    private float maxHitpoints;

    /// <summary>
    /// Written by UpdateMovingDirection, but CheckAroundEnemies overwrites it each step while a
    /// target exists. Its length is not normalized, so it scales the movement speed.
    /// </summary>
    private Vector3 targetMovingDirection =
        Vector3.zero;

    /// <summary>
    /// Unnormalized vector from the body to the target, zero when there is no target.
    /// </summary>
    private Vector3 targetLookDirection =
        Vector3.zero;

    private Vector3 currentMovingDirection = Vector3.zero;

    /// <summary>
    /// Set to the current time by ResetStates and by each shot, so a full weapon recovery must pass
    /// before the next shot.
    /// </summary>
    private float lastShootTime = 0f;

    #endregion

    private const float AimingEpsilon = 0.1f;

    #region Accelerating

    /// <summary>
    /// Movement reads this rounded value, so a speed of 4.6 moves the hero as 5.
    /// </summary>
    public float CurrentSpeed => Mathf.Round(currentSpeed);
    private float currentHitPoints;
    /// <summary>
    /// Tween that animates currentSpeed; StopAcceleration kills it and clears the reference.
    /// </summary>
    private Tweener accelerationTweener = null;

    #endregion

    #region Weapon

    private BaseWeapon currentWeapon;
    private WeaponInfo currentWeaponInfo;

    #endregion

    protected override void Start()
    {
        base.Start();
    }

    public void Init(ITriggerEventsListener triggerEventsListener)
    {
        EnemiesInAttackRange = new List<IEnemy>();

        triggerEventsSender.Init(triggerEventsListener);

        // Must run before the next two lines, which copy the max speed and max hitpoints it
        // computes.
        UpdateStats();

        currentSpeed = maxMovingSpeed;
        currentHitPoints = maxHitpoints;

        // The range indicator is shown only when the attack range level is above zero.
        attackRangeObject.gameObject.SetActive(Options.AttackRangeLevel != 0);

        animator.SetMovingSpeed(currentSpeed);

        // Sets currentWeaponInfo and currentWeapon, which ProcessShoot reads on every physics
        // step.
        UpdateWeaponData();
        UpdateWearingObjects();

        ResetStates();
    }

    public void StartMoving()
    {
        animator.StartMoving();
        animator.SetFire(false);
    }

    public void ResetStates()
    {
        lastShootTime = Time.time;

        StopMoving();
    }

    public void ResetHitpoints()
    {
        currentHitPoints = maxHitpoints;

        hitpointsBar.SetProgress(currentHitPoints / maxHitpoints);
    }

    public void StopMoving()
    {
        animator.StopMoving();
        animator.SetFire(false);

        currentMovingDirection = Vector3.zero;
        targetMovingDirection = Vector3.zero;
    }

    public void UpdateMovingDirection(Vector3 movingDirection)
    {
        targetMovingDirection = movingDirection;
    }

    /// <summary>
    /// The checks run in order: cheats, immortality, death. The attacker is notified before
    /// hitpoints drop, so attacker must not be null.
    /// </summary>
    public void ApplyDamage(float amount, IEnemy attacker)
    {
        if (EventsManager.IsCheatsActive)
            return;

        if (IsImmortal)
            return;

        if (IsDead) return;

        attacker.ProcessPlayerAttack();
        currentHitPoints -= amount;

        SpawnDamageFxSignal.Dispatch(new SpawnDamageFxModel(PooledFxType.EnemyDamageFx, playerBody, transform, 0));

        // For example, 10 hitpoints and a 12-point hit leave -2, so the hero dies.
        if (currentHitPoints <= 0)
        {
            IsDead = true;

            StopMoving();
            StopAcceleration();

            animator.ProcessDeath();

            // The saved counter is raised first, so the DeathCount event sends the new value.
            DataManager.DataContainer.DeathCount.Value++;

            Utils.SendEvent(EventKeys.DeathCount, DataManager.DataContainer.DeathCount.Value);
            Utils.SendEvent(EventKeys.DeathMap, DataManager.DataContainer.OldActiveIndex.Value);
            Utils.SendEvent(EventKeys.CharacterCount, DataManager.DataContainer.SkinsCount);

            ShowLosePopupAfterDelay();
        }
        else
        {
            // Local coroutine for the blink. Each non-lethal hit starts its own copy.
            IEnumerator ProcessDamageAnimationAsync()
            {
                var renderer = playerRenderer;

                for (int i = 0; i < fadingsCount; i++)
                {
                    renderer.enabled = true;
                    yield return new WaitForSeconds(fadingTime);
                    renderer.enabled = false;
                    yield return new WaitForSeconds(fadingTime);
                }

                // Leaves the hero visible at the end. With a count of zero, only this line runs.
                renderer.enabled = true;
            }

            StartCoroutine(ProcessDamageAnimationAsync());
        }

        // Runs on both paths; after a lethal hit the fraction can be zero or below.
        hitpointsBar.SetProgress(currentHitPoints / maxHitpoints);
    }

    public void UpdateStats()
    {
        // All three values come from the character level. currentSpeed and currentHitPoints do not
        // change here.
        maxMovingSpeed = StatsHelper.GetMaxSpeedValue(DataManager.PlayerData.CharacterLevel);
        recoverySpeed = StatsHelper.GetRecoverySpeedValue(DataManager.PlayerData.CharacterLevel);
        maxHitpoints = StatsHelper.GetHitpointsValue(DataManager.PlayerData.CharacterLevel);
    }

    private void StopAcceleration()
    {
        accelerationTweener?.Kill();
        accelerationTweener = null;
    }

    /// <summary>
    /// The boss phase: the current target is dropped so the next step aims at the closest enemy, the boss.
    /// </summary>
    public void StartBoss()
    {
        targetEnemy = null;
        CheckAroundEnemies();
    }

    /// <summary>
    /// Respawn puts the hero at the respawn point, restores full hitpoints and clears the dead
    /// flag; speed and cooldown are not reset here.
    /// </summary>
    public void Respawn()
    {
        transform.position = Options.RespawnPoint.position;
        IsDead = false;
        ResetHitpoints();

        animator.ResetStates();
    }

    private void FixedUpdate()
    {
        // A dead hero keeps the fire animation off and skips movement and shooting.
        if (IsDead)
        {
            animator.SetFire(false);

            return;
        }

        CheckAroundEnemies();

        var lookDirectionNormalized = targetMovingDirection.normalized;

        if (EnemiesInAttackRange.Count == 0)
        {
            lookDirectionNormalized = targetMovingDirection.normalized;
        }
        else
        {
            // If the list holds only dead or inactive enemies, this is zero. Unity normalizes a
            // zero vector to zero, so the look point falls on the body.
            lookDirectionNormalized = targetLookDirection.normalized;
        }

        // Time.deltaTime gives the fixed step inside FixedUpdate. For example, speed 5, an
        // auto-steer vector of length 2 and a 0.02 step move the hero 0.2 units.
        transform.position += targetMovingDirection * (Time.deltaTime * CurrentSpeed);
        lookAtPoint.position = playerBody.position + lookDirectionNormalized * lookAtPointDistance;

        playerBody.transform.LookAt(lookAtPoint);

        if (!IsDead)
            ProcessShoot();

        currentMovingDirection = targetMovingDirection;
    }

    private void ProcessShoot()
    {
        // Fires only while the target lies within 90 degrees of the body's forward direction, that
        // is, in the front half.
        if (targetEnemy != null && Vector3.Angle(targetEnemy.Transform.position - playerBody.position,
                playerBody.transform.forward) < 90f)
        {
            animator.SetFire(true);

            // For example, with recovery 0.5 and the last shot at 10.0, nothing fires at 10.4; a
            // shot fires at 10.5.
            if (Time.time - lastShootTime >= currentWeaponInfo.recovery)
            {
                lastShootTime = Time.time;

                var spawnBulletModel = new SpawnBulletModel()
                {
                    FirePosition = currentWeapon.StartPoint,
                    TargetEnemy = targetEnemy,
                    CustomDamage = currentWeaponInfo.damage,
                    BulletPrefab = currentWeaponInfo.BulletType
                };

                SpawnBulletSignal.Dispatch(spawnBulletModel);
            }
        }
        else
        {
            animator.SetFire(false);
        }
    }

    private void CheckAroundEnemies()
    {
        // Picks the closest living enemy still in the scene (a hidden one leaves no trigger exit),
        // measured from the rigidbody position rather than the body transform.
        var closestEnemy = (from enemy in EnemiesInAttackRange where !enemy.IsDead && enemy.Transform.gameObject.activeInHierarchy orderby Vector3.Distance(playerRigidbody.position, enemy.Transform.position) select enemy).FirstOrDefault();

        // In cheat mode 0 the first list entry becomes the target, even if it is dead or inactive.
        if (EventsManager.IsCheatsActive && EventsManager.CheatsMode == 0 && EnemiesInAttackRange.Count > 0)
        {
            closestEnemy = EnemiesInAttackRange[0];
        }
            
        
        if (closestEnemy != null)
        {
            var direction = closestEnemy.Transform.position - playerBody.position;
            
            targetEnemy = closestEnemy;
            targetLookDirection = direction;

            // Inside 8 units the hero is pulled toward the enemy with a vector of length 2. For
            // example, an enemy 5 units away gives its unit direction times 2. Farther away, the
            // hero stops.
            if (direction.magnitude < 8)
            {
                targetMovingDirection = direction.normalized * 2f;
            }
            else
            {
                targetMovingDirection = Vector3.zero;
            }
        }
        else
        {
            // With no target the look direction is zero, so FixedUpdate falls back to facing the
            // moving direction. The pull toward a target that is gone stops with it.
            if (targetEnemy != null) targetMovingDirection = Vector3.zero;
            targetEnemy = null;
            targetLookDirection = Vector3.zero;
        }
    }

    private void UpdateWeaponData()
    {
        // Falls back to the first weapon entry when the chosen weapon is not found, so WeaponsInfo
        // must not be empty.
        currentWeaponInfo = GameModel.WeaponsInfo.Find(x => x.Id == GameModel.SelectedHero);

        if (currentWeaponInfo == null)
        {
            currentWeaponInfo = GameModel.WeaponsInfo[0];
        }

        if (currentWeapon == null)
        {
            CreateCurrentWeaponObject();
        }

        // Passes every stat type index below the length entry to the weapon.
        for (int i = 0; i < (int) StatsTypeEnum.length; i++)
        {
            currentWeapon.SetDataByStatTypeId(i, currentWeaponInfo);
        }
    }

    private void CreateCurrentWeaponObject()
    {
        // The prefab is looked up as "Weapons/" plus the name of the weapon type value.
        const string weaponFolder = "Weapons/";
        var weaponPrefabName = currentWeaponInfo.WeaponType.ToString();

        GameObject weaponGameObject =
            PrefabsManager.InstantiatePrefab(weaponFolder + weaponPrefabName, weaponParentTransforms[0]);

        // Falls back to the first weapon type's prefab. If that also returns null, currentWeapon
        // stays null.
        if (weaponGameObject == null)
        {
            weaponGameObject =
                PrefabsManager.InstantiatePrefab(weaponFolder + GameModel.WeaponsInfo[0].WeaponType.ToString(),
                    weaponParentTransforms[0]);
        }

        if (weaponGameObject != null)
        {
            // Places the weapon at the parent's origin with no extra rotation.
            weaponGameObject.transform.localPosition = Vector3.zero;
            weaponGameObject.transform.localRotation = Quaternion.identity;

            currentWeapon = weaponGameObject.GetComponent<BaseWeapon>();
        }
    }

    private void UpdateWearingObjects()
    {
    }

    private void ProcessRecovery()
    {
        if (!IAPManager.IsStarterPackPurchased())
        {
            // Tweens currentSpeed toward max speed times the saved multiplier over recoverySpeed
            // seconds. This runs only when the starter pack is not purchased.
            accelerationTweener = DOTween.To(() => currentSpeed, x => currentSpeed = x, maxMovingSpeed * DataManager.DataContainer.BaseSpeedMultiplier.Value,
                recoverySpeed);
        }
    }

    private void ShowLosePopupAfterDelay()
    {
        // The lose popup signal fires one second after death, which leaves time for the death
        // animation.
        DOVirtual.DelayedCall(1f, () => ShowStateLosePopupSignal.Dispatch());
    }
}
