using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stage view references and win/lose material swaps; OnBinding adds no bindings.
/// </summary>
public class StatesOptions : BaseOptions
{
    [Header("References")] 
    public PlayerStateView PlayerState;
    public Transform PropsContainer;
    public List<EnemiesStateView> EnemyStates;
    /// <summary>
    /// Stages to win before the rate prompt may appear.
    /// </summary>
    public int ShowRateUsAfterStateNum;
    /// <summary>
    /// Seconds that must pass between two rate prompts.
    /// </summary>
    public float CallRateUsButtonCooldown;

    [Header("Options")]
    public float TowerPointShowingTime;
    public float TowerPointShowingDelay;
    public List<WinLoseMaterialInfo> MaterialReplacingInfos;

    public override void OnBinding(strange.extensions.injector.api.ICrossContextInjectionBinder injectionBinder)
    {
    }
}
