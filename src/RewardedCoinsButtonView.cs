using TMPro;
using UnityEngine;

/// <summary>
/// View for the button which shows the rewarded video ads for coins
/// </summary>
public class RewardedCoinsButtonView : BaseButtonView
{
    #region References

    /// <summary>
    /// The rewarded amount of the video
    /// </summary>
    [Header("Rewarded Button References")]
    [SerializeField]
    private TextMeshProUGUI amountText;
    #endregion

    #region Main methods

    /// <summary>
    /// Shows only the number; no formatting or currency symbol is added.
    /// </summary>
    public void SetCoinsAmount(int coinsAmount)
    {
        amountText.text = coinsAmount.ToString();
    }

    #endregion
}
