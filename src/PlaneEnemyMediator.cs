/// <summary>
/// Receives a PlaneEnemyView, an EnemiesPool and a SpawnEnemySignal by property injection, each
/// kept in its own field. The BaseEnemyView override returns the plane view, so base mediator code
/// works through it.
/// </summary>
public class PlaneEnemyMediator : BaseEnemyMediator
{
    private PlaneEnemyView  enemyView;
    private EnemiesPool     enemiesPool;
    private SpawnEnemySignal spawnEnemySignal;
    
    public override BaseEnemyView BaseEnemyView { get { return enemyView; } }
    
    [Inject]
    public PlaneEnemyView EnemyView { get { return enemyView; } set { enemyView = value; } }
    
    [Inject]
    public EnemiesPool EnemiesPool { get { return enemiesPool; } set { enemiesPool = value; } }
    
    [Inject]
    public SpawnEnemySignal SpawnEnemySignal  { get { return spawnEnemySignal; } set { spawnEnemySignal = value; } }
}
