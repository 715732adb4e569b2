using System.Collections.Generic;
using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// The enemies spawned so far, kept for reuse: an enemy whose Ready flag is set can be sent again
/// instead of instantiating a new one. New enemies are created under Container.
/// </summary>
public class EnemiesPool
{
    [Inject]
    public EnemyOptions EnemyOptions { get; set; }

    public List<IEnemy> Enemies { get; } = new List<IEnemy>();

    /// <summary>
    /// The scene object that pooled enemies are parented to, set on EnemyOptions.
    /// </summary>
    public Transform Container => EnemyOptions.EnemiesPool;

    /// <summary>
    /// Raised with an enemy that leaves the pool for good.
    /// </summary>
    public Signal<IEnemy> EnemyDestroyedSignal { get; } = new Signal<IEnemy>();
}
