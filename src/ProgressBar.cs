using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour {

    [Header("Options")]
    [SerializeField] private Slider slider = null;

    /// <summary>
    /// True once the slider has reached its max.
    /// </summary>
    public bool completedProgress => slider.value >= slider.maxValue;

    /// <summary>
    /// Adds value to the progress; the result is clamped to the slider's own min and max.
    /// </summary>
    public void progressUpdate(float value) {
        slider.value += value;
    }
}
