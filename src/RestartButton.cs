using UnityEngine;
using UnityEngine.UI;

public class RestartButton : BaseView {

    [Header("Optopns")]
    [SerializeField] private Button button = null;

    [Inject]
    public ShowMenuScreenSignal ShowMenuScreenSignal { get; set; }

    protected override void Awake() {
        base.Awake();

        // A click hides the button and brings the menu back.
        button.onClick.AddListener(() => gameObject.SetActive(false));
        button.onClick.AddListener(ShowMenuScreenSignal.Dispatch);
    }
}
