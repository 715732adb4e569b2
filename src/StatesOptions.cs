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
    /// State number after which the rate prompt appears; its use is not in this code.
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
