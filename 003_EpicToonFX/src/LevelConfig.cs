using System;

[Serializable]
public class LevelConfig
{
    /// <summary>
    /// Per-level tuning keyed by Id; unset multipliers hold 0, not 1.
    /// </summary>
    public string Id;
    public float HpMultiplier;
    public float SpeedMultiplier;
}
