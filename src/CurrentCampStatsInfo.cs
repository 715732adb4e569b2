/*
 * Serializable record of one camp stat's current stage number and its saved price.
 */
using System;

[Serializable]
public class CurrentCampStatsInfo {
    public CampStatsType Type;
    public int StageNum;
    public int SavedPrice;
}
