using TMPro;
using UnityEngine;

public class LevelNumberText : MonoBehaviourListener {

    [Header("Options")]
    [SerializeField] private string textFormat = "{0}";
    [SerializeField] private TextMeshProUGUI numberText = null;

    protected override void Awake() {
        base.Awake();

        // The text is set once in Awake; later changes to the level value are not shown.
        numberText.text = string.Format(textFormat, GameSession.Level.Value);
    }
}
