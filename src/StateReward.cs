using System;
using UnityEngine;

/// <summary>
/// The coins a stage's win is worth before any ad multiplier.
/// </summary>
[Serializable]
public class StateReward
{
    public long ExponentialMultiplier => exponentialMultiplier;

    [SerializeField]
    private long exponentialMultiplier;
}
