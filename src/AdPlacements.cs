/// <summary>
/// Where an ad is shown from, as reported with the ad.
/// </summary>
public enum AdPlacements
{
    Rewarded
}
