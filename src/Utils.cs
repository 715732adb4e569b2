using GameAnalyticsSDK;

/// <summary>
/// Small shared helpers that need no injection.
/// </summary>
public static class Utils
{
    /// <summary>
    /// Sends an analytics design event named by key, carrying the value; e.g. ("death_count", 3).
    /// </summary>
    public static void SendEvent(string key, int value)
    {
        GameAnalytics.NewDesignEvent(key, value);
    }
}
