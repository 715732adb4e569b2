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
    
    public override void StartAttackCamp(Vector3 attackPoint, float splineOffsetX, float delay, bool withInvis)
    {
        
    }

    public override void ProcessDeath(DamageSourceType sourceType)
    {
        
    }

    protected override void Update()
    {
        
    }
}
