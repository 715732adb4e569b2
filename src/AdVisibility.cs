using System;

/// <summary>
/// How often ads may be shown. timeBetweenRewarded is the break between two rewarded ads, in
/// milliseconds.
/// </summary>
[Serializable]
public class AdVisibility
{
    public int timeBetweenRewarded;
}
