using UnityEngine;

/// <summary>
/// Remembers, across sessions, when date-limited offers were last shown. The dates are kept in
/// PlayerPrefs as the text the caller gives.
/// </summary>
public class DateManager
{
    private const string LastShowPopupSubsLV1TimeKey = "LastShowPopupSubsLV1Time";

    public void SetLastShowPopupSubsLV1Time(string time)
    {
        PlayerPrefs.SetString(LastShowPopupSubsLV1TimeKey, time);
        PlayerPrefs.Save();
    }
}
