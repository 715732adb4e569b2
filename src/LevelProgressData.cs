using System;

/// <summary>
/// How a level went: bossWin counts its boss kills; level is the level's number.
/// </summary>
[Serializable]
public class LevelProgressData
{
    public int level;
    public int bossWin;
}
