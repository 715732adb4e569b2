/// <summary>
/// Screens an interstitial ad is shown from.
/// </summary>
public enum AppLovinInterstitialPlacement
{
    FinalPopUp
}
