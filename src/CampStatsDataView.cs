using TMPro;
using UnityEngine;

/// <summary>
/// Shows the name and value of one camp stat on the camp.
/// </summary>
public class CampStatsDataView : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private TextMeshPro nameText;
    [SerializeField] private TextMeshPro valueText;

    [Header("Text Options")]
    [SerializeField] private string valueFormat = "{0:0.##}";

    /// <summary>
    /// statIndex is the stat's place in DataPath.All; e.g. 0 and 150 show "HitPoints" and "150".
    /// </summary>
    public void Configure(int statIndex, float value)
    {
        nameText.text = DataPath.All[statIndex].StatsName;
        valueText.text = string.Format(valueFormat, value);
    }
}
