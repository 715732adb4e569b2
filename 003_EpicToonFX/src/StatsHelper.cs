/// <summary>
/// Each query here returns a fixed default (false, zero or 0f) and reads none of the injected
/// GameModel, PlayerOptions or DataManager.
/// </summary>
public class StatsHelper
{
    //FIELDS: ----------------------------------------------------------------------------------------------------------
    // Injected
    [Inject] public IGameModel GameModel { get; set; }
    [Inject] public PlayerOptions PlayerOptions { get; set; }
    [Inject] public DataManager DataManager { get; set; }

    public bool IsWeaponUnlocked(string id)
    {
        return false;
    }

    public int GetSavedWeaponLevel(string id)
    {
        return 0;
    }

    /// <summary>
    /// The level argument is ignored; every level yields 0f target experience.
    /// </summary>
    public float GetLevelTartgetXpValue(int level)
    {
        return 0f;
    }

    public float GetPreviousLevelXpValue()
    {
        return 0f;
    }

    public float GetNextPlayerUpgradingStageXpValue()
    {
        return 0f;
    }

    public float GetNextPlayerLevelXpValue()
    {
        return 0f;
    }

    public int GetCurrentPlayerXpLevel()
    {
        return 0;
    }

    public float GetCurrentPlayerStatValue(PlayerStatsType type)
    {
        return 0f;
    }

    public float GetCurrentPlayerUpgradedValue(PlayerStatsType type)
    {
        return 0f;
    }

    public int GetCurrentPlayerLevelUpgradeCost()
    {
        return 0;
    }

    /// <summary>
    /// Always false, so callers never see the player level as capped.
    /// </summary>
    public bool IsPlayerLevelMax()
    {
        return false;
    }

    public float GetCurrentCampStatValue(CampStatsType type)
    {
        return 0f;
    }

    public int GetCurrentCampStatUpgradeCost(CampStatsType type)
    {
        return 0;
    }

    /// <summary>
    /// Always false for every CampStatsType value.
    /// </summary>
    public bool IsCampStatUpgradedToMax(CampStatsType type)
    {
        return false;
    }
}
