using System;

/// <summary>
/// A stage as set on it in the scene: its number on the map (counted from 1, as
/// StatesManager.CurrentEnemyStateNum counts), its name for the logs, and the target that counts
/// it as done.
/// </summary>
[Serializable]
public class StateInfo
{
    public int Num;
    public string Name;
    public ProgressTargetData data = new ProgressTargetData();
}
