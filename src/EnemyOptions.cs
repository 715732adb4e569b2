/*
 * Holds enemy tuning values and scene references as public fields that Unity's inspector shows
 * under headers for spawning, movement, effects, defence, death and references. Nothing here reads
 * or checks them, so any ranges come from whatever uses them. The one run-time member is the Enemy
 * property, which other code writes.
 */
using Dreamteck.Splines;
using strange.extensions.injector.api;
using UnityEngine;

public class EnemyOptions : BaseOptions
{
    [Header("Spawn Options")]
    public float SpawnScalingTime;

    public float CurrencyPositionY;

    [Header("Moving Options")]
    public float LookAtTime;

    public float SpawnRate;

    [Header("Effect Options")]
    public float BurningDamage;

    public float BurningDelay;

    [Header("Defence Options")]
    public float AttackedHelpingRadius;

    public EnemyProperties EnemyProperties;

    [Header("Death Options")]
    public float DeathDelay;

    public float DeathPhysicsReactingTime;

    public float DeathHidingTime;

    public float DeathHidingHeight;

    [Header("References")]
    public SplineComputer EnemyPath;

    public Transform EnemiesPool;

    public PoolEntity Prefab;

    /// <summary>
    /// The enemy initialised last, set as each enemy is initialised.
    /// </summary>
    public IEnemy Enemy { get; set; }

    /// <summary>
    /// Adds no bindings to the injection binder.
    /// </summary>
    public override void OnBinding(ICrossContextInjectionBinder injectionBinder)
    {
    }
}
