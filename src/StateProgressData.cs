using System;

/// <summary>
/// How a stage went: bossWin counts its boss kills.
/// </summary>
[Serializable]
public class StateProgressData
{
    public string stateName;
    public int bossWin;
}
