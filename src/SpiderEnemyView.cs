/*
 * Holds a spider's inspector options for its death, the count range and type of enemies its
 * mediator spawns when it dies.
 */
using UnityEngine;

public class SpiderEnemyView : BaseEnemyView
{
    /// <summary>
    /// Both bounds are inclusive, since the mediator adds one to y; the default zero spawns
    /// nothing.
    /// </summary>
    [HeaderAttribute("Spider Options")] [SerializeField]
    private Vector2Int spawnOnDeadCount = Vector2Int.zero;
    
    [SerializeField]
    private EnemyType spawnType = EnemyType.NONE;
    
    [SerializeField]
    private float spawnRadius = 8f;

    public Vector2Int SpawnOnDeadCount { get { return spawnOnDeadCount; } }

    public EnemyType SpawnType { get { return spawnType; } }
}
