/// <summary>
/// What a rewarded video pays out when it is watched to the end.
/// </summary>
public enum RewardedVideoEvent
{
    Multiplyreward_x2
}
