/*
 * Extends the base mediator so that a dead spider dispatches a random number of new bot-owned
 * enemies at its position through the injected SpawnEnemySignal. The spider view supplies the
 * count range and the enemy type.
 */
using UnityEngine;

public class SpiderEnemyMediator : BaseEnemyMediator
{
    private SpiderEnemyView enemyView;
    private EnemiesPool enemiesPool;
    private SpawnEnemySignal spawnEnemySignal;
    
    public override BaseEnemyView BaseEnemyView { get { return enemyView; } }
    
    [Inject]
    public SpiderEnemyView EnemyView { get { return enemyView; } set { enemyView = value; } }
    
    [Inject]
    public EnemiesPool EnemiesPool { get { return enemiesPool; } set { enemiesPool = value; } }
    
    [Inject]
    public SpawnEnemySignal SpawnEnemySignal  { get { return spawnEnemySignal; } set { spawnEnemySignal = value; } }
    
    /// <summary>
    /// A dead spider lets its brood out.
    /// </summary>
    protected override void ProcessDead(DamageSourceType sourceType)
    {
        base.ProcessDead(sourceType);

        SpawnEnemies();
    }

    protected override void ProcessKillAll()
    {
        base.ProcessKillAll();
    }

    /// <summary>
    /// Between SpawnOnDeadCount.x and .y enemies of the spider's SpawnType go for the player's camp.
    /// </summary>
    private void SpawnEnemies()
    {
        // The integer Random.Range excludes its maximum, hence the + 1: a range of (2, 4) gives 2,
        // 3 or 4 enemies.
        int count = Random.Range(enemyView.SpawnOnDeadCount.x, enemyView.SpawnOnDeadCount.y + 1);

        for (int i = 0; i < count; i++)
        {
            // Each spawned enemy carries the current session level.
            spawnEnemySignal.Dispatch(new SpawnEnemyModel(enemyView.SpawnType, enemyView.Transform.position, Vector3.zero, true, Owner.BOT, 0, GameSession.Level.Value));
        }
    }
}
