using UnityEngine;

/// <summary>
/// Measures the frame rate over a sampling window of unscaled time. The FPS text turns red when
/// the measured rate falls below redTextFps.
/// </summary>
public class FpsTester : MonoBehaviour
{
    public static FpsTester Instance;

    [SerializeField, Header("Options")]
    private float redTextFps = 30f;
    [SerializeField]
    private float sampleTime = 1f;

    public float CurrentFps { get; private set; }

    private int framesCount;
    private float sampleStartTime;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        framesCount++;

        float elapsed = Time.unscaledTime - sampleStartTime;
        if (elapsed < sampleTime)
            return;

        CurrentFps = framesCount / elapsed;
        framesCount = 0;
        sampleStartTime = Time.unscaledTime;
    }

    /// <summary>
    /// True once a full sample has been measured below redTextFps.
    /// </summary>
    public bool ShowRedText()
    {
        return CurrentFps > 0f && CurrentFps < redTextFps;
    }
}
