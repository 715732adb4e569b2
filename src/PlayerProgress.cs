/// <summary>
/// The player's saved progress: coins, experience, character level and play time.
/// </summary>
public class PlayerProgress
{
    private readonly DataManager dataManager;

    public PlayerProgress(DataManager dataManager)
    {
        this.dataManager = dataManager;
    }

    public int CurrentCoins
    {
        get => dataManager.SaveInfo.CoinsCount;
        set => dataManager.SaveInfo.CoinsCount = value;
    }

    /// <summary>
    /// Whole experience points, truncated; fractions still count toward the next point.
    /// </summary>
    public int Xp => (int)dataManager.SaveInfo.PlayerXp;

    public int CharacterLevel => dataManager.SaveInfo.PlayerUpgradingStage;

    /// <summary>
    /// Saved play time plus the time played in this session.
    /// </summary>
    public int PlayTimeInSeconds => dataManager.SaveInfo.PlayTimeInSeconds + dataManager.SessionSeconds;

    public void AddXp(float amount)
    {
        dataManager.SaveInfo.PlayerXp += amount;
    }
}
