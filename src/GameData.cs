using System;

/// <summary>
/// The saved ad state.
/// </summary>
[Serializable]
public class GameData
{
    public AdsData adsData = new AdsData();
}
