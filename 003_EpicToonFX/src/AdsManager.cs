using System.Collections;

public partial class AdsManager
{
    //Fields: ---------------------------------------------------------------------------------------------------------
    [Inject]
    public IAPManager IAPManager { get; set; }

    [Inject]
    public DataManager DataManager { get; set; }


    [Inject]
    public RemoteConfigOptions RemoteConfigOptions { get; set; }

    [Inject]
    public CoroutineExecutor CoroutineExecutor { get; set; }

    [Inject]
    public EventsManager EventsManager { get; set; }

    [Inject]
    public StatesManager StatesManager { get; set; }

    [Inject]
    public ShowSubscriptionPopupSignal ShowSubscriptionPopupSignal { get; set; }

    /// <summary>
    /// Ads count as enabled exactly when IAPManager reports the first purchase as acquired.
    /// </summary>
    public bool AdsEnabled
    {
        get
        {
            return IAPManager.IsFirstPurchaseAcquired;
        }
    }

    /// <summary>
    /// Interstitials also need the remote InterDisable value to pass CheckRemoteCondition, on top
    /// of AdsEnabled.
    /// </summary>
    public bool IsIntersEnabled
    {
        get
        {
            return AdsEnabled && CheckRemoteCondition(RemoteConfigOptions.InterDisable);
        }
    }

    /// <summary>
    /// Delay, in seconds, meant for interstitials requested with a delay.
    /// </summary>
    const float InterShowingDelay = 1.5f;

    int currentInterstitialNum;

    bool isLastAdWasRewarded;

    //Methods: --------------------------------------------------------------------------------------------------------
    public void Init()
    {
    }

    public void ShowInter(string interName, bool withDelay)
    {
    }

    public void ShowRewarded(string rewardedName)
    {
    }

    IEnumerator ShowInterAfterDelay(string interName)
    {
        return null;
    }

    private void ShowInterstitial(string interName)
    {
    }

    private void TryToShowSubscriptionScreen()
    {
    }
}
