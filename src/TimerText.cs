using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The countdown label of a time-limited offer: the time left until its end date, as minutes and
/// seconds, never below zero.
/// </summary>
public class TimerText : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI timerText = null;

    private DateTime endDate;

    public void StartTimer(DateTime endDate)
    {
        this.endDate = endDate;
        UpdateText();
    }

    private void Update()
    {
        UpdateText();
    }

    private void UpdateText()
    {
        TimeSpan timeLeft = endDate - DateTime.UtcNow;
        if (timeLeft < TimeSpan.Zero)
        {
            timeLeft = TimeSpan.Zero;
        }

        timerText.text = string.Format("{0:00}:{1:00}", (int)timeLeft.TotalMinutes, timeLeft.Seconds);
    }
}
