/*
 * Keeps three inspector-set tuning values, two float distances and an int count, and adds no
 * bindings when OnBinding runs.
 */
using Dreamteck.Splines;
using strange.extensions.injector.api;
using UnityEngine;

public class OptimizationOptions : BaseOptions
{
    [Header("References")]
    public float EnemyStatesEnablingDistance;

    public float WinStatesEnablingDistance;

    public int AlwaysEnableMaxStatesCount;
    
    public override void OnBinding(ICrossContextInjectionBinder injectionBinder)
    {
    }
}
