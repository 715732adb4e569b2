using UnityEngine;

/// <summary>
/// Measures the frame rate; a device whose average stays below the threshold counts as low end.
/// </summary>
public class FPSController : Singleton<FPSController>
{
    [SerializeField] private float lowEndFpsThreshold = 30f;

    private float measuredTime;
    private int measuredFrames;

    /// <summary>
    /// False until a frame has been measured.
    /// </summary>
    public bool LowEndDevice => measuredFrames > 0 && measuredFrames / measuredTime < lowEndFpsThreshold;

    private void Update()
    {
        measuredTime += Time.unscaledDeltaTime;
        measuredFrames++;
    }
}
