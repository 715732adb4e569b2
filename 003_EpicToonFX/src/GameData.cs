using System;

/// <summary>
/// Saved levels of the camp's upgradable stats and the saved ad state.
/// </summary>
[Serializable]
public class GameData
{
    public int AirOutputLevel;
    public int TankCapacityLevel;
    public int CampCapacityLevel;
    public int ExtractionTimeLevel;
    public int CPEfficiencyLevel;
    public int MiningSpeedLevel;

    public AdsData adsData = new AdsData();
}
