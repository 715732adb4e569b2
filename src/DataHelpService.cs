/// <summary>
/// Reads upgrade levels from the camp stats that DataManager saves; a stat never upgraded is at
/// level 0.
/// </summary>
public class DataHelpService : IDataHelpService
{
    private readonly DataManager dataManager;

    public DataHelpService(DataManager dataManager)
    {
        this.dataManager = dataManager;
    }

    public int GetCurrentUpgradeValue(int statId)
    {
        var statsInfo = dataManager.SaveInfo.CampStatsInfos.Find(value => (int)value.Type == statId);
        return statsInfo?.StageNum ?? 0;
    }
}
