using GameAnalyticsSDK;
using System.Collections.Generic;

/// <summary>
/// Analytics events sent from places that have no EventsManager at hand.
/// </summary>
public static class Logger
{
    private const string SpawnedCurrencyContainerName = "currency_container_spawned";

    /// <summary>
    /// Reports a currency container that has been filled, with the level it happened on.
    /// </summary>
    public static void SendSpawnedCurrencyContainerEvent(int levelNumber, CurrencyType type, bool isUsedBySpawner)
    {
        GameAnalytics.NewDesignEvent(SpawnedCurrencyContainerName, levelNumber, new Dictionary<string, object>
        {
            { "currency_type", type.ToString() },
            { "used_by_spawner", isUsedBySpawner },
        });
    }
}
