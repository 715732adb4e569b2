/*
 * Serializable save data for the player's progress: upgrade stage, towers, weapons, coins, XP,
 * dates, ad flags and camp state. Small record types hold the saved states, towers and weapons by
 * Id.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SaveInfo
{
    public int PlayerUpgradingStage;
    /// <summary>
    /// These lists have no initializer here, so a newly built SaveInfo holds null lists until
    /// something assigns them.
    /// </summary>
    public List<CurrentCampStatsInfo> CampStatsInfos;
    public List<SavedTowerInfo> SavedTowerInfos;
    public List<SavedStateInfo> SavedStates;
    public string SelectedWeaponId;
    public List<SavedWeaponInfo> SavedWeaponInfos;
    public float PlayerXp;
    public int CoinsCount;
    public int SavedCampUpgradePrice;
    
    /// <summary>
    /// DateTime is a struct, so a date that was never set holds DateTime.MinValue rather than null.
    /// </summary>
    public DateTime FirstStartDate;
    public DateTime LastInterDate;
    public DateTime StarterPackShowingDate;

    public string BundleId;
    public bool ShowAds;

    public bool ProgressResetted;
    public bool AvoidCollisionPopupShown;

    public string CurrentStateId;
    public int PlayTimeInSeconds;
    public float CampHitPoints;
    public List<CampUpgradeProceedData> CampUpgrades;
    public HeroUpgradeData HeroUpgradeData;
    public GameData GameData;
    public int DeathCount;
    public int OldActiveIndex;
    public int SkinsCount;
    public float BaseSpeedMultiplier;
}

[Serializable]
public class SavedStateInfo
{
    public string Id;
    public int DoneWavesCount;
}

[Serializable]
public class SavedTowerInfo
{
    public string Id;
    /// <summary>
    /// Each saved tower is keyed by Id and keeps its stage number and price next to it.
    /// </summary>
    public int StageNumber;
    public int SavedPrice;
}

[Serializable]
public class SavedWeaponInfo
{
    public string Id;
    public int Level;
}
