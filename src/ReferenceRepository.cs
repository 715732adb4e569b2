/// <summary>
/// The camp's upgradable stats, as set on PlayerOptions. StatsHelper hands the options over when
/// it is created.
/// </summary>
public static class ReferenceRepository
{
    private static PlayerOptions options;

    public static UpgradeStatsInfo HpCampUpgradeStatsInfo => options.HpCampUpgradeStatsInfo;
    public static UpgradeStatsInfo DmgCampUpgradeStatsInfo => options.DmgCampUpgradeStatsInfo;
    public static UpgradeStatsInfo CampPayStreakUpgradeStatsInfo => options.CampPayStreakUpgradeStatsInfo;

    public static void Init(PlayerOptions playerOptions)
    {
        options = playerOptions;
    }
}
