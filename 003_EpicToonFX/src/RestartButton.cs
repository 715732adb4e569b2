using UnityEngine;
using UnityEngine.UI;

public class RestartButton : MonoBehaviour {

    [Header("Optopns")]
    [SerializeField] private Button button = null;

    private void Awake() {
        // A click only hides the button itself.
        button.onClick.AddListener(() => gameObject.SetActive(false));
    }
}
