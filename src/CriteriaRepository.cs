/// <summary>
/// The price rules of the camp, as set on PlayerOptions. StatsHelper hands the options over when
/// it is created.
/// </summary>
public static class CriteriaRepository
{
    private static PlayerOptions options;

    public static RepairStatsInfo MoneyCampRepairStatsInfo => options.MoneyCampRepairStatsInfo;

    public static void Init(PlayerOptions playerOptions)
    {
        options = playerOptions;
    }
}
