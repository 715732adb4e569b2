using System;

/// <summary>
/// Saved ad state: when the last rewarded ad was watched (UTC ticks) and the ad timings in use.
/// </summary>
[Serializable]
public class AdsData
{
    public AdVisibility adVisibility = new AdVisibility();
    public long lastRewardedWatchTicks;

    public DateTime LastRewardedWatch => new DateTime(lastRewardedWatchTicks, DateTimeKind.Utc);

    public void SaveLastRewardedWatch(long ticks)
    {
        lastRewardedWatchTicks = ticks;
    }
}
