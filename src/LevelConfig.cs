using System;

[Serializable]
public class LevelConfig
{
    /// <summary>
    /// Per-level tuning keyed by Id; unset multipliers hold 0, not 1.
    /// </summary>
    public string Id;
    /// <summary>
    /// The level's number, as PlayerData.CurrentLevel counts it.
    /// </summary>
    public int Level;
    public float HpMultiplier;
    public float SpeedMultiplier;
    public ProgressTargetData data = new ProgressTargetData();
}
