using System;
using UnityEngine;

/// <summary>
/// What a stage or a level must reach to count as done: in clean mode its boss beaten three times;
/// otherwise the player's metric named by ToString ("best" or "current", see StateStatistic) at
/// least GetTargetValue.
/// </summary>
[Serializable]
public class ProgressTarget
{
    public bool CleanMode => cleanMode;

    [SerializeField]
    private bool cleanMode;
    [SerializeField]
    private string metric;
    [SerializeField]
    private float targetValue;

    public float GetTargetValue() => targetValue;

    public override string ToString() => metric;
}
