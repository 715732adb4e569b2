/*
 * Writes an XP amount into a label through an inspector-set format string, where {0} takes the
 * amount.
 */
using TMPro;
using UnityEngine;

public class XpTextView : BaseView
{
    [SerializeField]
    [Header("References")]
    private TextMeshProUGUI xpText;
    [SerializeField]
    private string textFormat;

    public void SetXpAmount(int amount)
    {
        xpText.text = string.Format(textFormat, amount);
    }
}
