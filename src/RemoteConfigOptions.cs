/*
 * Holds ad, starter-pack, subscription and level settings set in the inspector, each exposed
 * through a read-only property or getter method. Interstitial delays, per-event interstitial flags
 * and a global interstitial switch sit beside the rewarded-ad coin amount and cooldown. Nothing
 * here fetches remote data or parses the level list, and the binding hook adds nothing.
 */
using UnityEngine;
using RenteVio.Internal.MetaSystems;
using LitJson;
using System.Collections.Generic;

public class RemoteConfigOptions : BaseOptions
{
    [Header("Inters Options")]
    [SerializeField] private int interGlobalDelayTime;
    [SerializeField] private int interAfterRewardedDelayTime;
    [SerializeField] private int interTimerStartState;
    [SerializeField] private int interOnSessionStartDelayTime;
    /// <summary>
    /// Each per-event flag is exposed on its own; whether interDisable overrides them is decided by
    /// the code that reads them.
    /// </summary>
    [SerializeField] private bool enableIntersOnPlayerDeath;
    [SerializeField] private bool enableIntersOnCampDestroyed;
    [SerializeField] private bool enableIntersOnStateWinNoThanks;
    [SerializeField] private bool enableIntersOnWaveStart;
    [SerializeField] private bool interDisable;
    [SerializeField, Space] private int rewardedButtonCoinsAmount;
    [SerializeField] private int timeBetweenRewarded;
    [Header("Other Options")]
    [SerializeField] private int playerDeathEnablingStateNum;
    /// <summary>
    /// LevelConfig returns this same list instance, so changes a caller makes to it show up for
    /// every other reader.
    /// </summary>
    [SerializeField] private List<LevelConfig> levelConfig;
    [SerializeField, Header("Starter Pack")] private string starterPackProductId; 
    [SerializeField] private int starterPackShowingStateNum; 
    [SerializeField] private int starterPackShowingSeconds; 
    [SerializeField] private int starterPackCurrencyAmount;
    [SerializeField] private string starterPackWeaponId;
    [SerializeField] private bool addStarterCoinsOnReset;
    [SerializeField, Header("Subscription")] private SubscriptionData subscriptionData;
    [SerializeField] private bool showIntersPopupSubsLV1;
    [SerializeField] private bool showSubIfSubscribed;

    /// <summary>
    /// The only method that mentions this list returns null without assigning it.
    /// </summary>
    private List<LevelConfig> parsedLevelConfig;
    
    public int InterGlobalDelayTime => interGlobalDelayTime;
    public int InterAfterRewardedDelayTime => interAfterRewardedDelayTime;
    public int InterTimerStartState => interTimerStartState;
    public int InterOnSessionStartDelayTime => interOnSessionStartDelayTime;
    public int RewardedButtonCoinsAmount => rewardedButtonCoinsAmount;
    /// <summary>
    /// The break between two rewarded ads, in milliseconds.
    /// </summary>
    public int TimeBetweenRewarded => timeBetweenRewarded;
    public string StarterPackProductId => starterPackProductId;
    public int StarterPackShowingStateNum => starterPackShowingStateNum;
    public int StarterPackShowingSeconds => starterPackShowingSeconds;
    public int StarterPackCurrencyAmount => starterPackCurrencyAmount;
    public string StarterPackWeaponId => starterPackWeaponId;
    public bool AddStarterCoinsOnReset => addStarterCoinsOnReset;
    public int PlayerDeathEnablingStateNum => playerDeathEnablingStateNum;
    public List<LevelConfig> LevelConfig => levelConfig;
    public SubscriptionData SubscriptionData => subscriptionData;
    /// <summary>
    /// Whether the subscription popup opens after the interstitial (or in its place).
    /// </summary>
    public bool GetShowIntersPopupSubsLV1() => showIntersPopupSubsLV1;
    /// <summary>
    /// Whether the subscription popup still opens for a player who is already subscribed.
    /// </summary>
    public bool GetShowSubIfSubscribed() => showSubIfSubscribed;
    public bool EnableIntersOnPlayerDeath => enableIntersOnPlayerDeath;
    public bool EnableIntersOnCampDestroyed => enableIntersOnCampDestroyed;
    public bool EnableIntersOnStateWinNoThanks => enableIntersOnStateWinNoThanks;
    public bool EnableIntersOnWaveStart => enableIntersOnWaveStart;
    /// <summary>
    /// Switches interstitials off remotely.
    /// </summary>
    public bool InterDisable => interDisable;

    /// <summary>
    /// Registers no extra bindings; callers read the values through the properties above.
    /// </summary>
    public override void OnBinding(strange.extensions.injector.api.ICrossContextInjectionBinder injectionBinder)
    {
    }

    /// <summary>
    /// Always returns null, and nothing calls it.
    /// </summary>
    private List<LevelConfig> GetParsedLevelConfig()
    {
        return null;
    }
}
