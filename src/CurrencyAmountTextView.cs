/*
 * Writes an amount into a label through an inspector-set format string ({0} takes the amount);
 * Type tells a mediator which currency to show.
 */
using System;
using TMPro;
using UnityEngine;

public class CurrencyAmountTextView : BaseView
{
    [SerializeField]
    [Header("References")]
    private TextMeshProUGUI currencyText;
    [SerializeField]
    private CurrencyType type;
    [SerializeField]
    private string textFormat;

    public CurrencyType Type => type;

    public void SetCurrencyAmount(int amount)
    {
        currencyText.text = string.Format(textFormat, amount);
    }
}
