/*
 * Runs a tower's aiming and shooting every frame. The mediator calls Init with itself as the
 * trigger listener and fills EnemiesInAttackRange. Update picks the enemy nearest the fire point
 * and turns the gun toward it. Once the gun lines up, Update calls ProcessShoot, which plays the
 * shoot animation and effect and dispatches the shared SpawnBulletModel. With no target the gun
 * plays a looping idle sweep instead, and subclasses override ProcessShoot and GetDPS to change
 * how damage is dealt.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BaseTowerView : BaseView, ITower
{
    [Inject]
    public EnemyOptions EnemyOptions { get => this._enemyOptions; set => this._enemyOptions = value; }

    [Inject]
    public PrefabsManager PrefabsManager { get => this._prefabsManager; set => this._prefabsManager = value; }

    [Inject]
    public PlayerOptions PlayerOptions { get => this._playerOptions; set => this._playerOptions = value; }

    [Inject]
    public SpawnBulletSignal SpawnBulletSignal { get => this._spawnBulletSignal; set => this._spawnBulletSignal = value; }

    private EnemyOptions _enemyOptions;

    private PrefabsManager _prefabsManager;

    private PlayerOptions _playerOptions;

    private SpawnBulletSignal _spawnBulletSignal;

    [Header("References")]
    [SerializeField]
    protected Transform gunTransform;
    [SerializeField]
    protected Transform firePoint;
    [SerializeField]
    protected Transform payPoint;
    [SerializeField]
    protected TriggerEventsSender triggerEventsSender;
    [SerializeField]
    protected Animator animator;

    [Header("Aim Options")]
    [SerializeField]
    protected float idleRotationAngles;
    [SerializeField]
    protected float idleRotationSpeed;
    [SerializeField]
    protected float aimingSpeed;

    [Header("Shoot Options")]
    [SerializeField]
    protected float reloadTime;
    [SerializeField]
    protected BulletType bulletPrefab;
    [SerializeField]
    protected ShootFxType shootFx;
    [SerializeField]
    protected float AimingEpsilon;

    [Header("Animation Options")]
    [SerializeField]
    protected float scalingTime;
    [SerializeField]
    protected float showingAnimationTime;
    [SerializeField]
    protected float hidingAnimTime;

    /// <summary>
    /// Only checked in Update, where a playing sequence lets the tower keep its target while
    /// hidden; OnRemove kills it.
    /// </summary>
    protected Sequence stopShootingSequence;

    protected Vector3 minIdleRotation;
    protected Vector3 maxIdleRotation;
    protected Vector3 targetDirection;
    protected Sequence idleSequence;

    protected float lastShootTime;
    protected IEnemy targetEnemy;
    /// <summary>
    /// Built once in Awake and reused for every shot; after that, only TargetEnemy and CustomDamage
    /// change.
    /// </summary>
    protected SpawnBulletModel spawnBulletModel;
    
    /// <summary>
    /// Filled by the mediator's trigger callbacks, and pruned here of dead, null and out-of-range
    /// enemies.
    /// </summary>
    public List<IEnemy> EnemiesInAttackRange { get; private set; }

    public Transform PayTargetPoint => this.payPoint;

    public bool IsShown { get; protected set; }

    protected override void Awake()
    {
        base.Awake();
        this.IsShown = true;
        this.EnemiesInAttackRange = new List<IEnemy>();
        // The sweep is centred on zero, so idleRotationAngles 60 gives -30 to 30 degrees about Y;
        // Min and Max keep the order right even for a negative setting.
        this.minIdleRotation = new Vector3(
            0.0f,
            Mathf.Min(-this.idleRotationAngles, this.idleRotationAngles) / 2.0f,
            0.0f
        );
        this.maxIdleRotation = new Vector3(
            0.0f,
            Mathf.Max(-this.idleRotationAngles, this.idleRotationAngles) / 2.0f,
            0.0f
        );
        this.spawnBulletModel = new SpawnBulletModel();
        this.spawnBulletModel.BulletPrefab = this.bulletPrefab;
        this.spawnBulletModel.FirePosition = this.firePoint;
        // Reads _playerOptions, so the options must already be injected when Awake runs.
        this.spawnBulletModel.CustomDamage = this._playerOptions.damagePerShoot;
        this.spawnBulletModel.OnCollisionCallback = null;
        // Lifetime is the time a bullet takes to cover attackRange at bulletSpeed: a range of 10
        // and a speed of 20 give 0.5.
        this.spawnBulletModel.BulletLifeTime = this._playerOptions.attackRange / this._playerOptions.bulletSpeed;
        this.spawnBulletModel.TargetEnemy = null;
    }

    public virtual void Init(ITriggerEventsListener listener)
    {
        // Trigger events from the sender now reach the listener, which maintains
        // EnemiesInAttackRange.
        this.triggerEventsSender.Listener = listener;
        this.StartIdleAnimation();
    }

    /// <summary>
    /// Called as the tower's mediator goes: its trigger reports to nobody and its tweens stop.
    /// </summary>
    public virtual void OnRemove()
    {
        this.triggerEventsSender.Listener = null;
        this.idleSequence?.Kill();
        this.stopShootingSequence?.Kill();
        this.EnemiesInAttackRange.Clear();
    }

    public virtual void PlayShowingAnimation()
    {
        this.IsShown = true;
        this.gameObject.SetActive(value: true);
        base.transform.localScale = new Vector3(0f, 0f, 0f);
        // The scale grows from zero with a bounce while the tower spins one full turn about its
        // local Y axis, both over showingAnimationTime.
        DOTween.Sequence().Insert(0f, base.transform
            .DOScale(new Vector3(1f, 1f, 1f), this.showingAnimationTime)
            .SetEase(Ease.OutBounce)).Insert(0.0f, base.transform
                .DOLocalRotate(new Vector3(0f, 360f, 0f), this.showingAnimationTime, RotateMode.LocalAxisAdd));
    }

    public virtual void Hide()
    {
        if (this.IsShown)
        {
            this.IsShown = false;
            DOTween.Sequence().Insert(0.0f, base.transform
                .DOScale(new Vector3(0.0f, 0.0f, 0.0f), this.hidingAnimTime)
                .SetEase(Ease.InBack));
        }
    }

    public virtual void SetCustomDamage(float damage)
    {
        this.spawnBulletModel.CustomDamage = damage;
    }

    protected virtual void Update()
    {
        // The idle sweep runs only while no target is held; StartIdleAnimation builds it on first
        // use and resumes it if it is paused.
        if (this.targetEnemy == null)
        {
            this.StartIdleAnimation();
        }
        else
        {
            this.StopIdleAnimation();
        }

        if (this.targetEnemy != null)
        {
            // Lerping by deltaTime times aimingSpeed eases the gun toward targetDirection, which
            // was computed from the previous frame's target choice.
            this.gunTransform.rotation = Quaternion.Lerp(
                this.gunTransform.rotation,
                Quaternion.LookRotation(this.targetDirection),
                Time.deltaTime * this.aimingSpeed
            );

            // The gun fires once it points within AimingEpsilon degrees of the target, on either side.
            if (Mathf.Abs(Vector3.SignedAngle(this.gunTransform.forward, this.targetDirection, Vector3.up)) < this.AimingEpsilon)
                this.ProcessShoot();

            // An enemy beyond attackRange is dropped from both the trigger sender and the list, so
            // the selection below ignores it.
            if (Vector3.Distance(base.transform.position, this.targetEnemy.Transform.position) > this._playerOptions.attackRange)
            {
                this.triggerEventsSender.RemoveFromCollider(this.targetEnemy.Transform.GetComponent<Collider>());
                this.EnemiesInAttackRange.Remove(this.targetEnemy);
            }
        }

        // The target is chosen afresh every frame: dead and null entries are pruned, then the
        // closest remaining enemy wins.
        this.targetEnemy = null;
        this.RemoveDeadEnemies();

        if (this.EnemiesInAttackRange.Count > 0)
        {
            float minSqrDistance = Mathf.Infinity;
            foreach (IEnemy enemy in this.EnemiesInAttackRange)
            {
                if (enemy == null)
                {
                    continue;
                }
                // Squared distance ranks enemies the same way as true distance but needs no square
                // root; because the comparison is strict, a tie keeps the earlier enemy.
                float sqrDistance = Vector3.SqrMagnitude(this.firePoint.position - enemy.Transform.position);
                if (minSqrDistance > sqrDistance)
                {
                    minSqrDistance = sqrDistance;
                    this.targetEnemy = enemy;
                }
            }
            if (this.targetEnemy != null)
            {
                // The direction is measured from firePoint, not from the tower's origin, and it is
                // used for aiming on the next frame.
                this.targetDirection = this.targetEnemy.Transform.position - this.firePoint.position;
                this.spawnBulletModel.TargetEnemy = this.targetEnemy;
            }
        }
        // The rest runs only while hidden; the target is then kept only while stopShootingSequence
        // is playing.
        if (this.IsShown)
        {
            return;
        }
        if (this.stopShootingSequence == null || !this.stopShootingSequence.IsPlaying())
        {
            this.targetEnemy = null;
        }
    }

    protected virtual void RemoveDeadEnemies()
    {
        // Iterating backwards lets RemoveAt drop entries without skipping the entry that slides
        // into the freed index.
        for (int i = this.EnemiesInAttackRange.Count - 1; i >= 0; i--)
        {
            if (this.EnemiesInAttackRange[i] == null || this.EnemiesInAttackRange[i].IsDead)
            {
                this.EnemiesInAttackRange.RemoveAt(i);
            }
        }
    }

    protected virtual void StartIdleAnimation()
    {
        // The sequence is created only once: the gun jumps to the max angle and tweens to the min,
        // looping back and forth forever, and OnRewind draws new angles through InitIdleRotation.
        if (this.idleSequence == null)
        {
            this.InitIdleRotation();
            this.gunTransform.rotation = Quaternion.Euler(this.maxIdleRotation);
            this.idleSequence = DOTween.Sequence()
                .Append(this.gunTransform.DOLocalRotate(this.minIdleRotation, this.idleRotationSpeed))
                .OnRewind(() => this.InitIdleRotation())
                .SetLoops(-1, LoopType.Yoyo);
        }
        if (!this.idleSequence.IsPlaying())
        {
            this.idleSequence.Play();
        }
    }

    protected virtual void StopIdleAnimation()
    {
        this.idleSequence?.Pause();
    }

    protected virtual void InitIdleRotation()
    {
        // A random factor between 0.1 and 2 scales the sweep; for example, a factor of 0.5 on 60
        // degrees gives -15 to 15.
        float factor = UnityEngine.Random.Range(0.1f, 2f);
        this.minIdleRotation = new Vector3(
            0.0f,
            Mathf.Min(-this.idleRotationAngles, this.idleRotationAngles) / 2.0f,
            0.0f
        );
        this.maxIdleRotation = new Vector3(
            0.0f,
            Mathf.Max(-this.idleRotationAngles, this.idleRotationAngles) / 2.0f,
            0.0f
        );
        this.minIdleRotation *= factor;
        this.maxIdleRotation *= factor;
        this.idleRotationAngles *= factor;
    }

    protected virtual void ProcessShoot()
    {
        // Shots must be spaced by more than shootDelayPerShoot plus reloadTime: with 0.5 and 1,
        // after a shot at time 10 nothing fires until after 11.5.
        if (Time.time - this.lastShootTime <= (this.PlayerOptions.shootDelayPerShoot + this.reloadTime))
        {
            return;
        }
        this.lastShootTime = Time.time;
        // The shoot effect's enum name is also used as the animator trigger name.
        this.animator.SetTrigger(this.shootFx.ToString());
        this.PrefabsManager.InstantiatePrefab(this.shootFx);
        this.SpawnBulletSignal.Dispatch(this.spawnBulletModel);
    }

    /// <summary>
    /// The base tower reports zero; FlameTowerView overrides this.
    /// </summary>
    public virtual float GetDPS() => 0;
}
