/// <summary>
/// What a stage pays when won: its base reward and the multiplier its rewarded ad offers.
/// </summary>
public interface IStateConfiguration
{
    StateReward Reward { get; }
    /// <summary>
    /// "2" for a doubled reward; any other value triples it.
    /// </summary>
    string RewardMultiplierValue { get; }
}
