using System;

/// <summary>
/// The settings of a stage or a level that its target is read from.
/// </summary>
[Serializable]
public class ProgressTargetData
{
    public ProgressTarget target = new ProgressTarget();
}
