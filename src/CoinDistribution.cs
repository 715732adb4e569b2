using System;
using UnityEngine;

/// <summary>
/// How collected coins are handed out over time.
/// </summary>
[Serializable]
public class CoinDistribution
{
    /// <summary>
    /// X and Y bound the random delay, in seconds, before a collected coin starts flying to the
    /// hero.
    /// </summary>
    public Vector2 MinMaxPullingCoinDelay;
}
