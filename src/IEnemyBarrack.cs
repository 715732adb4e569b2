/*
 * Spawner contract exposing whether it is spawning now and its transform.
 */
using UnityEngine;

public interface IEnemyBarrack
{
    bool      IsSpawning { get; }
    Transform Transform  { get; }
}
