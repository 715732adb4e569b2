/*
 * Read-only view of the player: death flag, speed, pay point and transform, plus the enemies held
 * in its attack-range list.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IPlayer
{
    bool         IsDead              { get; }
    float        CurrentSpeed        { get; }
    Transform    PayPoint            { get; }
    Transform    Transform           { get; }
    List<IEnemy> EnemiesInAttackRange { get; }
}
