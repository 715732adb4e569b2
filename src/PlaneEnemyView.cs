using DG.Tweening;
using UnityEngine;

public class PlaneEnemyView : BaseEnemyView
{
    private SpawnBulletSignal spawnBulletSignal;
    
    [HeaderAttribute("Plane Options")] [SerializeField]
    private Vector2 minMaxFlyingSpeed  = new Vector2(20f,40f);
    
    [SerializeField]
    private Vector2 minMaxFlyingHeight = new Vector2(30f,50f);
    
    [SerializeField]
    private float rotationSpeed = -15f;
    
    [SerializeField]
    private BulletType bulletType;
    
    [HeaderAttribute("Plane References")] [SerializeField]
    private Transform attackDirection;
    private Sequence  rotationSequence;
    private Vector3   previousPosition;
    private Vector3   defaultPosition;
    
    [Inject]
    public SpawnBulletSignal SpawnBulletSignal { get { return spawnBulletSignal; } set { spawnBulletSignal = value; } }
    
    /// <summary>
    /// The plane takes off for the point above the camp at a random height and speed from its
    /// ranges; Update flies it there, and over the camp it circles and bombs it.
    /// </summary>
    public override void StartAttackCamp(Vector3 attackPoint, float splineOffsetX, float delay, bool withInvis)
    {
        if (IsDead) return;

        defaultPosition  = transform.position;
        previousPosition = transform.position;
        defencePoint     = attackPoint + Vector3.up * Random.Range(minMaxFlyingHeight.x, minMaxFlyingHeight.y);
        followingSpeed   = Random.Range(minMaxFlyingSpeed.x, minMaxFlyingSpeed.y);
        IsAttackingCamp  = true;
        OnAttackingStartSignal.Dispatch();
    }

    /// <summary>
    /// Dies as every enemy does, then stops circling and falls to the height it took off from, on
    /// along its last heading, in the time a dead body reacts (EnemyOptions).
    /// </summary>
    public override void ProcessDeath(DamageSourceType sourceType)
    {
        if (!IsInited || IsDead) return;

        rotationSequence?.Kill();

        Vector3 position  = transform.position;
        float   height    = position.y - defaultPosition.y;
        Vector3 fallPoint = new Vector3(position.x, defaultPosition.y, position.z) + SupportFunctions.GetVectorXZ(position - previousPosition).normalized * height;

        base.ProcessDeath(sourceType);

        // Falling, the body is under a force, so the killing bullet's push does not take it over.
        isApplyingForce = true;
        transform.DOMove(fallPoint, EnemyOptions.DeathPhysicsReactingTime).SetEase(Ease.InQuad)
            .OnComplete(() => isApplyingForce = false);
    }

    /// <summary>
    /// Climbs and flies to the point above the camp facing its way; there the rotation sequence
    /// turns it at rotationSpeed degrees a second while it flies on, so it circles back over the camp
    /// and drops a bomb at the start of every turn.
    /// </summary>
    protected override void Update()
    {
        if (!IsInited || IsDead) return;

        ProcessBurning();

        if (!IsAttackingCamp) return;

        previousPosition = transform.position;

        if (IsAttacking)
        {
            transform.position += transform.forward * (followingSpeed * Time.deltaTime);
            return;
        }

        // It climbs where it took off to its flying height, then flies level to the point above the camp.
        Vector3 flyingPoint = previousPosition.y < defencePoint.y ? new Vector3(previousPosition.x, defencePoint.y, previousPosition.z) : defencePoint;
        transform.position = Vector3.MoveTowards(previousPosition, flyingPoint, followingSpeed * Time.deltaTime);

        Vector3 heading = SupportFunctions.GetVectorXZ(defencePoint - previousPosition);
        if (heading != Vector3.zero) transform.forward = heading;

        if (transform.position != defencePoint) return;

        IsAttacking = true;

        rotationSequence?.Kill();
        rotationSequence = DOTween.Sequence();
        rotationSequence.AppendCallback(DropBomb)
            .Append(transform.DOLocalRotate(new Vector3(0, rotationSpeed < 0 ? -360f : 360f, 0), 360f / Mathf.Abs(rotationSpeed), RotateMode.LocalAxisAdd).SetEase(Ease.Linear))
            .SetLoops(-1, LoopType.Restart);
    }

    /// <summary>
    /// A reset plane stops circling, so it drops no more bombs.
    /// </summary>
    public override void Reset()
    {
        rotationSequence?.Kill();

        base.Reset();
    }

    /// <summary>
    /// A bomb of the plane's bullet type falls from attackDirection along its forward, and the camp
    /// takes the plane's damage.
    /// </summary>
    private void DropBomb()
    {
        SpawnBulletSignal.Dispatch(new SpawnBulletModel { FirePosition = attackDirection, BulletPrefab = bulletType, CustomDamage = damageAmount });

        FxPool.SpawnVibration(type);
        OnPlayerCampAttackedSignal.Dispatch(damageAmount);
    }
}
