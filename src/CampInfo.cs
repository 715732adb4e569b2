using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One side of the fight as seen by the enemy spawner: the enemies that side has sent, where the
/// other side's enemies appear, and where the side stands.
/// </summary>
public class CampInfo
{
    public CampInfo(IEnumerable<IEnemy> enemies, Vector3 spawnEnemyPoint, Vector3 position)
    {
        Enemies = enemies;
        SpawnEnemyPoint = spawnEnemyPoint;
        Position = position;
    }

    public IEnumerable<IEnemy> Enemies { get; }
    public Vector3 SpawnEnemyPoint { get; }
    public Vector3 Position { get; }
}
