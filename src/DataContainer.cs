/// <summary>
/// Saved counters of the player's session history, each a DataValue over the saved progress.
/// </summary>
public class DataContainer
{
    private readonly DataManager dataManager;

    public DataContainer(DataManager dataManager)
    {
        this.dataManager = dataManager;

        DeathCount = new DataValue<int>(() => Save.DeathCount, value => Save.DeathCount = value);
        OldActiveIndex = new DataValue<int>(() => Save.OldActiveIndex, value => Save.OldActiveIndex = value);
        BaseSpeedMultiplier = new DataValue<float>(() => Save.BaseSpeedMultiplier, value => Save.BaseSpeedMultiplier = value);
    }

    public DataValue<int> DeathCount { get; }
    /// <summary>
    /// Number of the stage that was active last; StatesManager updates it.
    /// </summary>
    public DataValue<int> OldActiveIndex { get; }
    public DataValue<float> BaseSpeedMultiplier { get; }
    public int SkinsCount => Save.SkinsCount;

    private SaveInfo Save => dataManager.SaveInfo;
}
