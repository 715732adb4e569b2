using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour {

    [Header("Options")]
    [SerializeField] private Slider slider = null;

    /// <summary>
    /// The value is clamped to the slider's own min and max.
    /// </summary>
    public void UpdageProgress(float value) {
        slider.value = value;
    }
}
