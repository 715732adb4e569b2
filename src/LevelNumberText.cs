using TMPro;
using UnityEngine;

public class LevelNumberText : MonoBehaviourListener {

    [Header("Options")]
    [SerializeField] private string textFormat = "{0}";
    [SerializeField] private TextMeshProUGUI numberText = null;

    private void OnEnable() {
        // The text is set each time the object is shown, so the menu shows the stage it starts.
        numberText.text = string.Format(textFormat, GameSession.Level.Value);
    }
}
