/// <summary>
/// The hero's saved data, read from the progress that DataManager loads and saves.
/// </summary>
public class HeroData
{
    private readonly DataManager dataManager;

    public HeroData(DataManager dataManager)
    {
        this.dataManager = dataManager;
    }

    public HeroUpgradeData HeroUpgradeData => dataManager.SaveInfo.HeroUpgradeData;
}
