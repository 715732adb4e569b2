using System;
using System.Linq;

/// <summary>
/// The player's stage metrics that stage targets are measured against, by the target's metric
/// name: "current" is the number of the stage being played, "best" the highest stage number won.
/// </summary>
public class StateStatistic
{
    public static StateStatistic Instance { get; } = new StateStatistic();

    public float GetMetric(object target)
    {
        switch (target.ToString())
        {
            case "current":
                return PlayerData.CurrentLevel;
            case "best":
                var levels = PlayerProgressTracking.Instance.levels;
                return levels.Count == 0 ? 0 : levels.Max(data => data.level);
            default:
                throw new ArgumentException($"StateStatistic: no metric named {target}.");
        }
    }
}
