using System.Collections;
using DG.Tweening;
using Dreamteck.Splines;
using MoreMountains.NiceVibrations;
using strange.extensions.signal.impl;
using UnityEngine;
using Variables;

public class BaseEnemyView : BaseView, IEnemy
{
    private Signal         onAttackingStartSignal = new Signal();
    private Signal<DamageSourceType> onDeadSignal = new Signal<DamageSourceType>();
    private bool isDead;
    private bool isAttacking;
    private bool isAttackingCamp;
    private bool isInvisible;
    private bool isInited;

    private EnemyOptions enemyOptions;

    private PrefabsManager prefabsManager;

    private StatesManager statesManager;

    private HapticManager hapticManager;

    private EnemiesPool enemiesPool;

    private CommonOptions commonOptions;

    private FxPool fxPool;

    private OnPlayerCampAttackedSignal onPlayerCampAttackedSignal;

    private OnPlayerAttackedSignal onPlayerAttackedSignal;

    private SpawnDamageFxSignal spawnDamageFxSignal;

    private OnEnemyUnfollowPlayerSignal onEnemyUnfollowPlayerSignal;

    private DefenceEnemyAttackedSignal defenceEnemyAttackedSignal;

    [Header("Options")]
    [SerializeField]
    protected EnemyType type;

    [SerializeField] protected float hitPoints;
    [SerializeField] protected float xpPoints;

    [SerializeField]                                     protected float      damageAmount;
    [SerializeField]                                     protected float      damageHitRadius;
    [SerializeField]                                     protected int        rewardAmount;
    [SerializeField]                                     protected float      initInvisibleTime;
    [SerializeField]                                     protected EnemyID    enemyId;
    [SerializeField]                                     protected bool       shouldRespawn;
    [SerializeField]                                     protected UnitsCamp  camp = UnitsCamp.Enemy;
    
    
    [Header("Player Attack Options")]
    [SerializeField]                                     protected float      attackDistance;
    [SerializeField]                                     protected float      playerAttackDamage;
    [SerializeField]                                     protected Vector2    minMaxMovingSpeed;
    [SerializeField]                                     protected float      unfollowDistance;
    
    
    [Header("References")]
    [SerializeField]                                     protected SplineFollower      splineFollower;
    [SerializeField]                                     protected HitpointsBar        hitpointsBar;
    [SerializeField]                                     protected Animator            animator;
    [SerializeField]                                     protected Renderer            meshRenderer;
    [SerializeField]                                     protected Material            deadMaterial;
    [SerializeField]                                     protected Rigidbody[]         ragdollBodies;
    [SerializeField]                                     protected Collider[]          ragdollColliders;
    [SerializeField]                                     protected Transform           damageEffectContainer;
    [SerializeField]                                     protected Transform           lookAtPoint;

    [Header("Animation Options")]
    [SerializeField]                                     protected float               coloringTime;
    
    protected float                                      currentHitPoints;
    protected float                                      maxHitPoints;
    protected float                                      followingSpeed;
    protected float                                      attackingDelay;
    protected DamageEffectType                           currentEffect;
    protected Coroutine                                  burningRoutine;
    protected Sequence                                   attackSequence;
    protected Sequence damageColoringSequence;
    protected Sequence                                   effectSequence;
    protected bool                                       isFollowingPlayer;
    protected bool                                       isAttackingPlayer;
    protected Transform                                  playerTransform;
    protected Material                                   defaultMaterial;
    protected Sequence                                   deadSequence;
    protected Color                                      defaultColor;
    protected Vector3                                    defencePoint;
    protected bool                                       isInitedFromFake;
    protected int?                                       netId;
    protected bool                                       isApplyingForce;
    protected float                                      burningDuration;
    protected float                                      burningTakeDamage;

    public Signal OnAttackingStartSignal { get => onAttackingStartSignal; private set => onAttackingStartSignal = value; }
    public Signal<DamageSourceType> OnDeadSignal { get => onDeadSignal; private set => onDeadSignal = value; }
    public EnemyType Type => type;
    public bool IsDead { get => isDead; set => isDead = value; }
    public bool IsAttacking { get => isAttacking; protected set => isAttacking = value; }
    public bool IsAttackingCamp { get => isAttackingCamp; protected set => isAttackingCamp = value; }
    public bool IsInvisible { get => isInvisible; protected set => isInvisible = value; }
    /// <summary>
    /// -1 means there is no spline follower.
    /// </summary>
    public double SplinePosition => (splineFollower != null ? splineFollower.result.percent : -1.0);
    public float XpPoints => xpPoints;
    public float DamageAmount => damageAmount;
    public int RewardAmount => rewardAmount;
    public Transform Transform => transform;

    public bool IsInited { get => isInited; protected set => isInited = value; }
    /// <summary>
    /// The network id StartAttackPoint gave the enemy, or its instance id until then.
    /// </summary>
    public int Id => netId ?? GetInstanceID();
    public EnemyID EnemyId => enemyId;
    /// <summary>
    /// The enemy's index among its state's enemy views; the state sets it.
    /// </summary>
    public int IndexId { get; set; }
    public bool ShouldRespawn => shouldRespawn;
    /// <summary>
    /// A reset enemy, neither in play nor dying, can be taken from the pool again.
    /// </summary>
    public bool Ready => !IsInited && !IsDead;
    public bool IsDestroyed => this == null;
    public bool IsApplyingForce => isApplyingForce;
    public UnitsCamp Camp => camp;
    /// <summary>
    /// The point bullets aim at; the enemy's own transform when none is set.
    /// </summary>
    public Transform LookAtPoint => lookAtPoint != null ? lookAtPoint : transform;
    public Renderer Mesh => meshRenderer;
    /// <summary>
    /// Seconds of flame burning left; Update burns BurningTakeDamage per second until it is 0.
    /// </summary>
    public float BurningDuration { get => burningDuration; set => burningDuration = value; }
    public float BurningTakeDamage { get => burningTakeDamage; set => burningTakeDamage = value; }

    #region Accessors

    [Inject]
    public EnemyOptions EnemyOptions
    {
        get => this.enemyOptions;
        set => this.enemyOptions = value;
    }

    [Inject]
    public PrefabsManager PrefabsManager
    {
        get => this.prefabsManager;
        set => this.prefabsManager = value;
    }

    [Inject]
    public StatesManager StatesManager
    {
        get => this.statesManager;
        set => this.statesManager = value;
    }

    [Inject]
    public HapticManager HapticManager
    {
        get => this.hapticManager;
        set => this.hapticManager = value;
    }

    [Inject]
    public EnemiesPool EnemiesPool
    {
        get => this.enemiesPool;
        set => this.enemiesPool = value;
    }

    [Inject]
    public CommonOptions CommonOptions
    {
        get => this.commonOptions;
        set => this.commonOptions = value;
    }

    [Inject]
    public FxPool FxPool
    {
        get => this.fxPool;
        set => this.fxPool = value;
    }

    [Inject]
    public OnPlayerCampAttackedSignal OnPlayerCampAttackedSignal
    {
        get => this.onPlayerCampAttackedSignal;
        set => this.onPlayerCampAttackedSignal = value;
    }

    [Inject]
    public OnPlayerAttackedSignal OnPlayerAttackedSignal
    {
        get => this.onPlayerAttackedSignal;
        set => this.onPlayerAttackedSignal = value;
    }

    [Inject]
    public SpawnDamageFxSignal SpawnDamageFxSignal
    {
        get => this.spawnDamageFxSignal;
        set => this.spawnDamageFxSignal = value;
    }

    [Inject]
    public OnEnemyUnfollowPlayerSignal OnEnemyUnfollowPlayerSignal
    {
        get => this.onEnemyUnfollowPlayerSignal;
        set => this.onEnemyUnfollowPlayerSignal = value;
    }

    [Inject]
    public DefenceEnemyAttackedSignal DefenceEnemyAttackedSignal
    {
        get => this.defenceEnemyAttackedSignal;
        set => this.defenceEnemyAttackedSignal = value;
    }

    #endregion

    /// <summary>
    /// Runs only when no bodies are set. Colliders are stored index-aligned with the bodies, and an
    /// entry is null when that body has no Collider.
    /// </summary>
    protected virtual void CollectBodies()
    {
        if (ragdollBodies != null && ragdollBodies.Length > 0) return;

        ragdollBodies = GetComponentsInChildren<Rigidbody>();
        ragdollColliders = new Collider[ragdollBodies.Length];

        for (int i = 0; i < ragdollBodies.Length; i++)
        {
            ragdollColliders[i] = ragdollBodies[i].gameObject.GetComponent<Collider>();
        }
    }

    /// <summary>
    /// GetComponentsInChildren includes the root, so the root body and collider are set again after
    /// the loops to keep the root as the live physics body.
    /// </summary>
    protected virtual void SetKinematic()
    {
        foreach (Rigidbody rigidbody in ragdollBodies)
        {
            rigidbody.isKinematic = true;
            rigidbody.useGravity = false;
        }

        foreach (Collider collider in ragdollColliders)
        {
            if (collider != null) collider.enabled = false;
        }

        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Collider>().enabled = true;
    }

    protected virtual void SetDrag(float drag)
    {
        foreach (Rigidbody rigidbody in ragdollBodies)
        {
            rigidbody.drag = drag;
        }
    }

    /// <summary>
    /// Takes its look and animator from the fake enemy instead of its own renderer. The very high
    /// drag keeps ragdoll parts from flying off.
    /// </summary>
    public virtual void InitFromFakeEnemy(FakeEnemy fakeEnemy)
    {
        IsInited              = true;
        isInitedFromFake      = true;
        EnemyOptions.Enemy    = this;
        IsDead                = false;
        IsAttacking           = false;
        defaultColor          = fakeEnemy.MeshRenderer.material.color;
        defaultMaterial       = fakeEnemy.MeshRenderer.material;
        animator.runtimeAnimatorController = fakeEnemy.Animator.runtimeAnimatorController;
        SetDrag(120);
        
        SetLayer(Layers.Enemy);
    }

    /// <summary>
    /// Hit points at or below zero cause death; a positive remainder only flashes red.
    /// </summary>
    public virtual void ApplyDamage(float amount, Transform damagePosition, DamageSourceType sourceType)
    {
        if (IsDead) return;

        currentHitPoints -= amount;

        if (currentHitPoints > 0)
        {
            StartDamageColoringAnimation();
        }
        else
        {
            ProcessDeath(sourceType);
        }
    }

    /// <summary>
    /// defaultColor and defaultMaterial are captured here, and Reset later restores them.
    /// </summary>
    public virtual void Init()
    {
        CollectBodies();

        IsInited         = true;
        EnemyOptions.Enemy = this;
        IsDead           = false;
        IsAttacking      = false;
        maxHitPoints     = hitPoints * StatesManager.GetCurrentStateHpMultiplier();
        currentHitPoints = maxHitPoints;
        defaultColor     = meshRenderer.material.color;
        defaultMaterial  = meshRenderer.material;
        SetKinematic();
        SetLayer(Layers.Enemy);
    }

    /// <summary>
    /// Coroutines and tweens are stopped first, so no burn tick or colour tween can write to the
    /// enemy after it is reset for the pool.
    /// </summary>
    public virtual void Reset()
    {
        StopAllCoroutines();
        ClearDamageContainer();
        attackSequence?.Kill();
        deadSequence?.Kill();
        KillDamagingSequence();

        SetKinematic();
        SetEnable(true);

        IsInited            = false;
        IsDead              = false;
        IsAttacking         = false;
        IsInvisible         = false;
        isFollowingPlayer   = false;
        isAttackingPlayer   = false;
        playerTransform     = null;
        followingSpeed      = 0;
        attackingDelay      = 0;
        burningDuration     = 0;

        if(splineFollower != null) splineFollower.spline = null;

        animator.Rebind();   
        transform.localScale = Vector3.one;

        // Restores the hit points Init last set.
        currentHitPoints = maxHitPoints;

        ChangeMaterial(defaultMaterial);
        // Reassigning the material can leave a tinted colour behind, so the stored default colour
        // is set again.
        meshRenderer.material.color = defaultColor;

        // Pooled enemies go on the Default layer until Init or InitFromFakeEnemy puts them on
        // Enemy.
        SetLayer(Layers.Default);
    }

    /// <summary>
    /// Flattens the enemy to y = 0 and starts the boss phase on the object tagged Player.
    /// </summary>
    public virtual void SetAsAttacker()
    {
        IsAttacking = true;
        
        var position = transform.position;
        position.y = 0;
        transform.position = position;
        
        
        GameObject.FindWithTag("Player").GetComponent<PlayerCharacterView>().StartBoss();
        HapticManager.PlayHaptic(HapticTypes.Selection, 10);
    }

    /// <summary>
    /// Each follow picks a new random speed between minMaxMovingSpeed.x and .y.
    /// </summary>
    public virtual void StartFollowPlayer(Transform playerTransform)
    {
        if(!IsInited || IsDead) return;

        this.playerTransform = playerTransform;
        isFollowingPlayer = true;
        followingSpeed = Random.Range(minMaxMovingSpeed.x, minMaxMovingSpeed.y);
        splineFollower.followSpeed = followingSpeed;
        animator.SetTrigger("attack");
        
        HapticManager.PlayHaptic(HapticTypes.Selection, 10);
    }

    public virtual void AttackPlayer()
    {
        // IsAttacking blocks a second lunge while one is running, because Update calls this every
        // frame.
        if(!IsInited || IsDead || IsAttacking) return;

        if (attackSequence != null)
        {
            attackSequence.Kill();
            attackSequence = null;
        }

        IsAttacking = true;
        attackSequence = DOTween.Sequence();

        // From level 9 the enemy only turns to face the player. Below that it also lunges onto the
        // player's position.
        if (GameSession.Level.Value >= 9)
        {
            attackSequence.Append(transform.DOLookAt(playerTransform.position, 0.2f, AxisConstraint.Y));
        }
        else
        {
             // The lunge time grows with speed. For example, followingSpeed 8.5 gives 8.5 / 0.85 *
             // 0.1 = 1.0 s.
             attackSequence.Append(transform.DOLookAt(playerTransform.position, 0.2f, AxisConstraint.Y))
                .Append(transform.DOMove(playerTransform.position, (followingSpeed / 0.85f) * 0.1f))
                .Join(transform.DOScale(1f, 0.1f));
        }

        // The hit lands only when the tween finishes, so an enemy that dies mid-lunge deals no
        // damage.
        attackSequence.OnComplete(() =>
        {
            IsAttacking = false;
            if (currentHitPoints <= 0) return;

            ApplyEffect(type == EnemyType.Fast_Tolerance ? DamageEffectType.Custom : DamageEffectType.Knock, damageAmount, 0.2f);

            PlayerCharacterView player = playerTransform.GetComponent<PlayerCharacterView>();
            player.ApplyDamage(damageAmount, this);
            OnPlayerAttackedSignal.Dispatch(damageAmount);

            // If the player is dead, the enemy stops on the spline and plays its win pose. Higher
            // drag damps the ragdoll.
            if (player.IsDead)
            {
                splineFollower.follow = false;
                animator.SetBool("win", true);
                SetDrag(15f);
            }
        });
    }

    /// <summary>
    /// Flag defenders move at three quarters of the random chase speed.
    /// </summary>
    public virtual void StartProtectFlag(Vector3 defencePoint)
    {
        if(!IsInited || IsDead) return;

        this.defencePoint = defencePoint;
        isFollowingPlayer = true;
        followingSpeed = Random.Range(minMaxMovingSpeed.x, minMaxMovingSpeed.y) * 0.75f;
        splineFollower.followSpeed = followingSpeed;
    }

    /// <summary>
    /// The camp colour is applied at once. With invisibility, defaultColor comes back only after
    /// the fade-in.
    /// </summary>
    public virtual void StartAttackCamp(Vector3 attackPoint, float splineOffsetX, float delay, bool withInvis)
    {
        PrefabsManager.CampLevelDataSet campLevelDataSet = PrefabsManager.CurrentCampLevelDataSet;
        if (campLevelDataSet != null)
        {
            meshRenderer.material.color = campLevelDataSet.EnemyColor;
        }

        StartCoroutine(routine());

        // The enemy can die during any fade or wait, so IsDead is checked again after the yields
        // before it starts moving.
        IEnumerator routine()
        {
            if (withInvis)
            {
                yield return StartCoroutine(transform.GetChild(0).FadeGameObject(0, initInvisibleTime));
                if (IsDead) yield break;
            
                GameObject invisFx = FxPool.Instantiate(Prefabs.FxEnemyInvisFx);
                invisFx.transform.position = transform.position + new Vector3(0, 1, 0);
                invisFx.transform.localScale = new Vector3(2, 2, 2);
            
                yield return new WaitForSeconds(1f);
            }
            else yield return new WaitForSeconds(delay);
            
            IsInvisible = false;

            GameObject spawnFx = FxPool.Instantiate(Prefabs.FxPortal);
            MainLoader.PlaySound(Sounds.sfx_portal_spawn_monster);
            spawnFx.transform.position = transform.position + new Vector3(0, 1, 0);
            spawnFx.transform.localScale = new Vector3(6, 6, 6);
            
            yield return transform.GetChild(0).FadeGameObject(1);
            if (IsDead) yield break;

            this.defencePoint = attackPoint;
            IsAttackingCamp = true;
            OnAttackingStartSignal.Dispatch();
            followingSpeed = Random.Range(minMaxMovingSpeed.x, minMaxMovingSpeed.y);
            splineFollower.followSpeed = followingSpeed;
            if(withInvis) meshRenderer.material.color = defaultColor;
        }
    }

    /// <summary>
    /// Each call reverts to None after its own duration. When effects overlap, the first one to
    /// expire clears whatever effect is active at that moment.
    /// </summary>
    public virtual void ApplyEffect(DamageEffectType type, float amount, float duration)
    {
        // Enemies that are already dead or dying get no new effects.
        if(currentHitPoints <= 0) return;
        
        StartCoroutine(routine());

        IEnumerator routine()
        {
            ApplyEffectLogic(type, amount, duration);
            yield return new WaitForSeconds(duration);
            ApplyEffectLogic(DamageEffectType.None, 0, 0);
        }
    }

    /// <summary>
    /// Reaching the base reports the enemy as unfollowing, then returns it to its reset state.
    /// </summary>
    public virtual void ProcessPlayerBaseReached()
    {
        if(!IsInited || IsDead) return;
        
        // Coroutines are stopped before IsInited is cleared, so pending fades or effects cannot
        // run after the reset.
        StopAllCoroutines();
        IsInited = false;
        
        OnEnemyUnfollowPlayerSignal.Dispatch(this);
        
        Reset();
    }

    /// <summary>
    /// The guard makes death happen once. IsDead is set first, so the re-entrant calls below return
    /// early.
    /// </summary>
    public virtual void ProcessDeath(DamageSourceType sourceType)
    {
        if(!IsInited || IsDead) return;

        IsDead = true;
        ApplyDamage(Mathf.Infinity, null, sourceType);
        StatesManager.PlayDestroySound(this);

        // A player bullet kill shrinks the enemy and keeps its ragdoll loose. Any other source
        // makes it kinematic again and makes sure the mesh is visible.
        if (sourceType == DamageSourceType.Player)
        {
            currentHitPoints = 0;
            IsInited = false;

            hitpointsBar.SetProgress(0);

            deadSequence?.Kill();
            deadSequence = DOTween.Sequence();

            deadSequence
                .Append(transform.DOScale(0.5f, 0.35f).SetEase(Ease.Linear));

            SetDrag(15);
        }
        else
        {
            if (!meshRenderer.gameObject.activeSelf) meshRenderer.gameObject.SetActive(true);
            SetKinematic();
        }

        ChangeMaterial(deadMaterial);

        // A killed enemy is reported through the unfollow signal too, so its attack can pass on.
        OnEnemyUnfollowPlayerSignal.Dispatch(this);

        OnDeadSignal.Dispatch(sourceType);
    }

    /// <summary>
    /// Checks run in priority order: attacking the player, then following, then moving to the camp
    /// point. Only one branch runs per frame.
    /// </summary>
    protected virtual void Update()
    {
        if(!IsInited || IsDead) return;

        ProcessBurning();

        if (isAttackingPlayer)
        {
            AttackPlayer();
            return;
        }

        if (isFollowingPlayer)
        {
            // If the target is gone or inactive, the enemy stops updating until it is initialised
            // again.
            if(playerTransform == null || !playerTransform.gameObject.activeSelf)
            {
                IsInited = false;
                isFollowingPlayer = false;
                isAttackingPlayer = false;
                return;
            }
            
            Vector3 playerPosition = playerTransform.position;
            Vector3 enemyPosition = transform.position;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(playerPosition - enemyPosition, Vector3.up), Time.deltaTime * followingSpeed);
            transform.position = Vector3.MoveTowards(enemyPosition, playerPosition, followingSpeed * Time.deltaTime);

            float distance = Vector3.Distance(playerPosition, enemyPosition);

            // The unfollow check below still runs in the same frame after AttackPlayer.
            if (distance < attackDistance) AttackPlayer();
            
            // Leaving the range sends the enemy back to its pooled state.
            if (distance > unfollowDistance)
            {
                OnEnemyUnfollowPlayerSignal.Dispatch(this);
                isFollowingPlayer = false;
                Reset();
                return;
            }
                
            return;
        }

        if (IsAttackingCamp)
        {
            transform.position = Vector3.MoveTowards(transform.position, defencePoint, followingSpeed * Time.deltaTime);
            Vector3 position = transform.position;

            // Reaching the camp point hits the camp, and the camp knocks the enemy back; it is then
            // reported as unfollowing and stays in play where it stands, until it is killed.
            if (Vector3.Distance(position, defencePoint) <= attackDistance)
            {
                AttackCamp();
                OnPlayerCampAttackedSignal.Dispatch(damageAmount);

                IsAttackingCamp = false;

                OnEnemyUnfollowPlayerSignal.Dispatch(this);
                return;
            }

            // Turning is 20 times faster than when chasing, so the enemy faces its path almost at
            // once.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(defencePoint - position, Vector3.up), Time.deltaTime * followingSpeed * 20);
        }
    }

    /// <summary>
    /// Spline following is dropped so the Update branch for the camp moves the enemy directly
    /// toward defencePoint.
    /// </summary>
    protected virtual void AttackCamp()
    {
        isFollowingPlayer = false;
        IsAttackingCamp = true;

        DefenceEnemyAttackedSignal.Dispatch(this);

        FxPool.SpawnVibration(type);

        splineFollower.spline = null;

        transform.forward = SupportFunctions.GetVectorXZ(defencePoint - transform.position);
    }

    protected virtual void ChangeMaterial(Material material)
    {
        meshRenderer.material = material;
    }

    /// <summary>
    /// The colour goes to red in the first 20% of coloringTime and back to the default colour in
    /// the remaining 80%.
    /// </summary>
    protected virtual void StartDamageColoringAnimation()
    {
        KillDamagingSequence();

        damageColoringSequence = DOTween.Sequence();

        damageColoringSequence.Append(meshRenderer.material.DOColor(Color.red, coloringTime * 0.2f))
            .Append(meshRenderer.material.DOColor(defaultColor, coloringTime * 0.8f))
            .OnComplete(() => damageColoringSequence.Kill());
    }

    protected virtual void KillDamagingSequence()
    {
        damageColoringSequence?.Kill();
    }

    /// <summary>
    /// Only the first child's hierarchy is relabelled, inactive objects included; the root keeps
    /// its layer.
    /// </summary>
    protected virtual void SetLayer(string layer)
    {
        Transform[] transforms = transform.GetChild(0).gameObject.GetComponentsInChildren<Transform>(true);

        int i = 0;
        for (int count = transforms.Length; i < count; i++)
        {
            transforms[i].gameObject.layer = LayerMask.NameToLayer(layer);
        }
    }

    /// <summary>
    /// For Fast_Tolerance, effects are only shown through their fx; movement is not changed.
    /// </summary>
    protected virtual void ApplyEffectLogic(DamageEffectType type, float amount = 0.0f, float duration = 0.0f)
    {
        currentEffect = type;

        if (this.type == EnemyType.Fast_Tolerance)
        {
            CheckDamageEffectFx();
            return;
        }
        
        CheckDamageEffectFx();

        switch (type)
        {
            case DamageEffectType.None:
            {
                if (burningRoutine != null)
                {
                    StopCoroutine(burningRoutine);
                    burningRoutine = null;
                }

                splineFollower.followSpeed = followingSpeed;
                animator.speed = 1;

                break;
            }
            case DamageEffectType.Slowing:
            {
                // Slowing subtracts from the current speed, so repeated slowing stacks. Only None
                // restores followingSpeed.
                splineFollower.followSpeed -= amount;
                break;
            }
            case DamageEffectType.Stun:
            {
                animator.speed = 0;
                splineFollower.followSpeed = 0;
                break;
            }
            case DamageEffectType.Burning:
            {
                // A new burn restarts the routine, so the duration is not added to the time left.
                if (burningRoutine != null)
                {
                    StopCoroutine(burningRoutine);
                }

                burningRoutine = StartCoroutine(BurningRoutine(duration));
                break;
            }
        }
    }

    protected virtual void CheckDamageEffectFx()
    {
        if(damageEffectContainer == null) return;
        
        // This reuses damageColoringSequence, so a pending red flash is killed when an effect fx
        // starts.
        KillDamagingSequence();

        damageColoringSequence = DOTween.Sequence();

        // The container children are indexed 0 Knock/Custom/None, 1 Slowing, 2 Stun, 3 Burning. Only
        // Fast_Tolerance picks by currentEffect; every other type always shows Knock.
        DamageEffectType localEffectType = this.type == EnemyType.Fast_Tolerance ? currentEffect : DamageEffectType.Knock;

        switch (localEffectType)
        {
            case DamageEffectType.None:
            {
                damageEffectContainer.GetChild(0).gameObject.SetActive(false);
                break;
            }
            case DamageEffectType.Knock:
                case DamageEffectType.Custom:
            {
                // Turning the object off and back on re-runs its OnEnable, so the knock fx replays
                // on every hit.
                if (damageEffectContainer.GetChild(0).gameObject.activeSelf)
                {
                    damageEffectContainer.GetChild(0).gameObject.SetActive(false);
                }

                damageEffectContainer.GetChild(0).gameObject.SetActive(true);
                break;
            }
            case DamageEffectType.Slowing:
            {
                if (damageEffectContainer.GetChild(1).gameObject.activeSelf == false)
                {
                    damageEffectContainer.GetChild(1).gameObject.SetActive(true);
                    // The fx scales up from zero only when it first appears. Later hits only queue
                    // another hide after 0.5 s.
                    damageColoringSequence.Join(damageEffectContainer.GetChild(1).FromZero(0.2f));
                }
                
                damageColoringSequence.Append(damageEffectContainer.GetChild(1).gameObject.WaitAndSetActive(false, 0.5f));
                break;
            }
            case DamageEffectType.Stun:
            {
                if (damageEffectContainer.GetChild(2).gameObject.activeSelf == false)
                {
                    damageEffectContainer.GetChild(2).gameObject.SetActive(true);
                    damageColoringSequence.Join(damageEffectContainer.GetChild(2).FromZero(0.2f));
                }

                damageColoringSequence.Append(damageEffectContainer.GetChild(2).gameObject.WaitAndSetActive(false, 0.5f));
                break;
            }
            case DamageEffectType.Burning:      
            {
                if (damageEffectContainer.GetChild(3).gameObject.activeSelf == false)
                {
                    damageEffectContainer.GetChild(3).gameObject.SetActive(true);
                    damageColoringSequence.Join(damageEffectContainer.GetChild(3).FromZero(0.2f));
                }

                damageColoringSequence.Append(damageEffectContainer.GetChild(3).gameObject.WaitAndSetActive(false, 0.5f));
                break;
            }
        }

        damageColoringSequence.OnComplete(() => damageColoringSequence.Kill());
    }

    protected virtual IEnumerator BurningRoutine(float duration)
    {
        // Fast_Tolerance enemies that carry the Custom effect never take burn ticks; the routine
        // yields one frame and ends.
        if (this is { type: EnemyType.Fast_Tolerance, currentEffect: DamageEffectType.Custom })
        {
            yield return null;
            yield break;
        }
        
        // With no duration or no damage, nothing burns and the effect state is cleared straight
        // away.
        if (duration <= 0 || damageAmount <= 0)
        {
            ApplyEffectLogic(DamageEffectType.None, 0);
            yield break;
        }

        // Each pass deals six ticks of a sixth of this enemy's own damageAmount, 0.2 s apart. For
        // example, with damageAmount 12 each tick deals 2, so one pass deals 12 over about 1 s.
        float actualDamageAmount = damageAmount / 6;

        while (duration > 0)
        {
            ApplyDamage(actualDamageAmount, transform, DamageSourceType.PlayerProjectile);
            SpawnDamageFxSignal.Dispatch(new SpawnDamageFxModel(PooledFxType.EnemyBurnFx, transform, transform, 0));
            yield return new WaitForSeconds(0.2f);

            ApplyDamage(actualDamageAmount, transform, DamageSourceType.PlayerProjectile);
            SpawnDamageFxSignal.Dispatch(new SpawnDamageFxModel(PooledFxType.EnemyBurnFx, transform, transform, 0));
            yield return new WaitForSeconds(0.2f);

            ApplyDamage(actualDamageAmount, transform, DamageSourceType.PlayerProjectile);
            SpawnDamageFxSignal.Dispatch(new SpawnDamageFxModel(PooledFxType.EnemyBurnFx, transform, transform, 0));
            yield return new WaitForSeconds(0.2f);

            ApplyDamage(actualDamageAmount, transform, DamageSourceType.PlayerProjectile);
            SpawnDamageFxSignal.Dispatch(new SpawnDamageFxModel(PooledFxType.EnemyBurnFx, transform, transform, 0));
            yield return new WaitForSeconds(0.2f);

            ApplyDamage(actualDamageAmount, transform, DamageSourceType.PlayerProjectile);
            SpawnDamageFxSignal.Dispatch(new SpawnDamageFxModel(PooledFxType.EnemyBurnFx, transform, transform, 0));
            yield return new WaitForSeconds(0.2f);

            ApplyDamage(actualDamageAmount, transform, DamageSourceType.PlayerProjectile);
            SpawnDamageFxSignal.Dispatch(new SpawnDamageFxModel(PooledFxType.EnemyBurnFx, transform, transform, 0));

            // Each pass counts as 1.2 s against duration even though its waits add up to 1.0 s.
            // With duration 2 the loop runs twice (2, then 0.8, then -0.4).
            duration -= 1.2f;
        }

        burningRoutine = null;

        // After the last tick the effect is cleared, which restores spline speed and animator
        // speed.
        ApplyEffectLogic(DamageEffectType.None, 0);
    }

    protected void ClearDamageContainer()
    {
        if(damageEffectContainer == null) return;
        
        for(int i=0; i<damageEffectContainer.childCount; i++)
        {
            damageEffectContainer.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Burns BurningTakeDamage per second of the frame until BurningDuration runs out.
    /// </summary>
    protected virtual void ProcessBurning()
    {
        if (burningDuration <= 0) return;

        float burningTime = Mathf.Min(Time.deltaTime, burningDuration);
        burningDuration -= burningTime;

        ApplyDamage(burningTakeDamage * burningTime, transform, DamageSourceType.Tower);
    }

    /// <summary>
    /// Shows or hides the body and the hit points bar, and runs or stops the animator.
    /// </summary>
    protected virtual void SetEnable(bool enable)
    {
        meshRenderer.enabled = enable;
        animator.enabled = enable;

        if (hitpointsBar != null) hitpointsBar.gameObject.SetActive(enable);
    }

    /// <summary>
    /// Brings a respawning enemy back as it first came: reset for the pool, then initialised.
    /// </summary>
    public virtual void ResetEnemyAttributes()
    {
        Reset();
        Init();
    }

    /// <summary>
    /// Knocks the enemy back, away from the point it attacks, by the options' knockback distance.
    /// </summary>
    public virtual void PushBack()
    {
        if (!IsInited || IsDead) return;

        Vector3 direction = SupportFunctions.GetVectorXZ(transform.position - defencePoint).normalized;
        transform.DOMove(transform.position + direction * EnemyOptions.EnemyProperties.KnockbackDistance, 0.2f);
    }

    /// <summary>
    /// The player took this enemy's hit, so the enemy keeps attacking it; Update lunges again
    /// whenever the last lunge has ended.
    /// </summary>
    public virtual void ProcessPlayerAttack()
    {
        isAttackingPlayer = true;
    }

    /// <summary>
    /// Puts the enemy at the spawn point, initialises it and scales it up over the options'
    /// spawn scaling time. An enemy that was in play before is reset first.
    /// </summary>
    public virtual IEnumerator ExecuteSpawn(Vector3 spawnPoint)
    {
        if (defaultMaterial != null) Reset();

        transform.position = spawnPoint;
        gameObject.SetActive(true);
        Init();

        transform.localScale = Vector3.zero;
        transform.DOScale(1f, EnemyOptions.SpawnScalingTime);

        yield return new WaitForSeconds(EnemyOptions.SpawnScalingTime);
    }

    /// <summary>
    /// Sends a spawned enemy to the attack point at once, under the network id of its sender.
    /// </summary>
    public virtual void StartAttackPoint(Vector3 attackPoint, int level, int netId)
    {
        this.netId = netId;

        StartAttackCamp(attackPoint, 0, 0, false);
    }

    /// <summary>
    /// A bullet hit: damage from its source, then its effect on a survivor. A killed enemy is
    /// thrown: along direction for a splash hit, toward the point past it for the direct hit.
    /// </summary>
    public virtual void OnTriggerBulletHit(float damage, DamageSourceType sourceType, IEnemy target, Vector3 direction, DamageEffectType effect, float effectAmount, float effectDuration)
    {
        ApplyDamage(damage, transform, sourceType);

        if (IsDead)
        {
            bool isSplashHit = !ReferenceEquals(target, this);
            ApplyPhysicsForceBasedOnPosition(damage, Camp, isSplashHit ? direction : direction - transform.position, damageHitRadius, specificDirection: true);
            return;
        }

        if (effect != DamageEffectType.None) ApplyEffect(effect, effectAmount, effectDuration);
    }

    /// <summary>
    /// Throws the body of an enemy of the given camp: along direction, or away from the position
    /// direction holds when specificDirection is false. An impulse of force on a unit mass under
    /// the body's drag travels force / drag, at most radius, over DeathPhysicsReactingTime.
    /// </summary>
    public virtual void ApplyPhysicsForceBasedOnPosition(float force, UnitsCamp camp, Vector3 direction, float radius, bool specificDirection = false)
    {
        if (camp != Camp || IsApplyingForce) return;

        Vector3 push = specificDirection ? direction.normalized : (transform.position - direction).normalized;
        Rigidbody body = GetComponent<Rigidbody>();
        float distance = Mathf.Min(force / Mathf.Max(body != null ? body.drag : 1f, 1f), radius);

        isApplyingForce = true;
        transform.DOMove(transform.position + push * distance, EnemyOptions.DeathPhysicsReactingTime)
            .OnComplete(() => isApplyingForce = false);
    }

    /// <summary>
    /// A destroyed enemy leaves the pool, and the pool tells the states it is gone.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (EnemiesPool == null) return;

        EnemiesPool.Enemies.Remove(this);
        EnemiesPool.EnemyDestroyedSignal.Dispatch(this);
    }
}
