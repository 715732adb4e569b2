using UnityEngine;

/// <summary>
/// The root of a pooled prefab; SpawnEnemyCommand instantiates it under the pool's container and
/// takes the enemy from its children.
/// </summary>
public class PoolEntity : MonoBehaviour
{
}
