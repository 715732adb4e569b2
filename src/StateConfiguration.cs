using System;
using UnityEngine;

/// <summary>
/// A stage's reward settings, as set on the stage in the scene.
/// </summary>
[Serializable]
public class StateConfiguration : IStateConfiguration
{
    public StateReward Reward => reward;
    public string RewardMultiplierValue => rewardMultiplierValue;
    /// <summary>
    /// The additional rewarded ad the stage offers after its win (the x2 reward).
    /// </summary>
    public RewardedVideoEvent SecondaryRewarded => secondaryRewarded;

    [SerializeField]
    private StateReward reward = new StateReward();
    [SerializeField]
    private string rewardMultiplierValue = "2";
    [SerializeField]
    private RewardedVideoEvent secondaryRewarded;
}
