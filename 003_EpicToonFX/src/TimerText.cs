using UnityEngine;

/// <summary>
/// The countdown label of a time-limited offer.
/// </summary>
public class TimerText : MonoBehaviour
{
}
