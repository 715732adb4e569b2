using System;

/// <summary>
/// The values a run starts with, and a revive restores.
/// </summary>
[Serializable]
public class StartingOptions
{
    public int Lives;
}
