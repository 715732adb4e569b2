using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of an upgrade popup: the stat's level, its value at that level and at the next one, and
/// the button that asks for the upgrade. Subclasses say which stat the row stands for.
/// </summary>
public class UpgradeStatsPanel : MonoBehaviour
{
    [Header("References")]
    [SerializeField] protected Button uiButton;
    [SerializeField] protected TextMeshProUGUI levelText;
    [SerializeField] protected TextMeshProUGUI currentValueText;
    [SerializeField] protected TextMeshProUGUI nextValueText;

    [Header("Text Options")]
    [SerializeField] protected string levelFormat = "{0}";
    [SerializeField] protected string valueFormat = "{0:0.##}";

    protected int level;
    protected float currentValue;
    protected float nextValue;

    /// <summary>
    /// Starts the row from level 0 with zero values until SetStatsValues fills it.
    /// </summary>
    public void Init()
    {
        level = 0;
        currentValue = 0f;
        nextValue = 0f;

        UpdateValues();
    }

    /// <summary>
    /// Example: level 3 with values 12 and 15 shows "3", "12" and "15".
    /// </summary>
    public void SetStatsValues(int level, float currentValue, float nextValue)
    {
        this.level = level;
        this.currentValue = currentValue;
        this.nextValue = nextValue;

        UpdateValues();
    }

    /// <summary>
    /// Writes the stored level and values to the row's texts.
    /// </summary>
    public void UpdateValues()
    {
        levelText.text = string.Format(levelFormat, level);
        currentValueText.text = string.Format(valueFormat, currentValue);
        nextValueText.text = string.Format(valueFormat, nextValue);
    }
}
