/*
 * Keeps one currency label in step with CurrencyManager: on registration it writes the current
 * amount for the view's currency type, then rewrites it whenever the update signal names that
 * type.
 */
using UnityEngine;

public class CurrencyAmountTextMediator : BaseMediator
{
    [Inject]
    public CurrencyAmountTextView TextView {get; set;}
    [Inject]
    public CurrencyManager CurrencyManager {get; set;}
    [Inject]
    public OnCurrencyAmountUpdatedSignal OnCurrencyAmountUpdated {get; set;}

    public override void OnRegister()
    {
        var currency = CurrencyManager.GetCurrency(TextView.Type);
        TextView.SetCurrencyAmount(currency.Amount);
        OnCurrencyAmountUpdated.AddListener(ProcessCurrencyAmountUpdate);
    }

    public override void OnRemove()
    {
        OnCurrencyAmountUpdated.RemoveListener(ProcessCurrencyAmountUpdate);
    }
    
    private void ProcessCurrencyAmountUpdate(CurrencyType type)
    {
        // The signal carries only a type, so other currencies are skipped and the amount is
        // re-read from the manager.
        if(type == TextView.Type)
        {
            var currency = CurrencyManager.GetCurrency(type);
            TextView.SetCurrencyAmount(currency.Amount);
        }
    }


}
