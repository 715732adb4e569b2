/// <summary>
/// Reads the saved upgrade levels of the player's stats.
/// </summary>
public interface IDataHelpService
{
    int GetCurrentUpgradeValue(int statId);
}
