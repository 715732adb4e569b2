/// <summary>
/// Where added currency came from; it is passed on as an int, so add new origins at the end.
/// </summary>
public enum IncreaseCurrencyOrigins
{
    RewardedButton,
    RewardedVideo
}
