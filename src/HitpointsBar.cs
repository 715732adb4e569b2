/*
 * Shows a hit-point fraction as a slider coloured from a gradient, and turns the bar to the
 * camera's Y angle each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitpointsBar : MonoBehaviour {

    [Header("References")]
    [SerializeField] private Slider progressBar = null;
    [SerializeField] private Image progressImage = null;
    [SerializeField] private Gradient stagesGradient = null;

    private Camera mainCamera = null;

    private void Awake() {
        mainCamera = Camera.main;
    }

    /// <summary>
    /// progress is both the gradient time and the slider value, so it is meant as a 0-to-1
    /// fraction: 0.25 takes the colour a quarter along the gradient.
    /// </summary>
    public void SetProgress(float progress) {
        progressImage.color = stagesGradient.Evaluate(progress);
        progressBar.value = progress;
    }

    private void Update() {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, mainCamera.transform.eulerAngles.y, transform.eulerAngles.z);
    }

}
