public class SpiderEnemyMediator : BaseEnemyMediator
{
    private SpiderEnemyView enemyView;
    private EnemiesPool enemiesPool;
    private SpawnEnemySignal spawnEnemySignal;
    
    /// <summary>
    /// Exposes the spider view to base mediator code; it is null until the injected EnemyView
    /// setter runs.
    /// </summary>
    public override BaseEnemyView BaseEnemyView { get { return enemyView; } }
    
    [Inject]
    public SpiderEnemyView EnemyView { get { return enemyView; } set { enemyView = value; } }
    
    [Inject]
    public EnemiesPool EnemiesPool { get { return enemiesPool; } set { enemiesPool = value; } }
    
    [Inject]
    public SpawnEnemySignal SpawnEnemySignal  { get { return spawnEnemySignal; } set { spawnEnemySignal = value; } }
    
    protected override void ProcessDead(DamageSourceType sourceType)
    {
        
    }

    protected override void ProcessKillAll()
    {
        
    }

    private void SpawnEnemies()
    {
        
    }
}
