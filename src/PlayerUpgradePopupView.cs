using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup for the player's stage upgrade: the next level's cost, the player's gold, and the
/// button that asks for the upgrade. PlayerUpgradePopupMediator wires the button.
/// </summary>
public class PlayerUpgradePopupView : BaseView
{
    [Header("References")]
    [SerializeField] private CanvasGroup popupBody;
    [SerializeField] private Button upgradeButton;
    [Space]
    [SerializeField] private TextMeshProUGUI upgradeCostText;
    [SerializeField] private TextMeshProUGUI currentEventText;
    [SerializeField] private TextMeshProUGUI currentGoldText;
    [SerializeField] private TextMeshProUGUI selectedWeaponText;

    [Header("Animation Options")]
    [SerializeField] private float fadingTime;

    private WeaponInfo selectedWeaponInfo;

    public Button UpgradeButton => upgradeButton;

    /// <summary>
    /// Fades in from transparent and shows the cost of the next level and the current event.
    /// </summary>
    public void Show(PlayerLevelInfo statsInfo, string currentEvent)
    {
        gameObject.SetActive(true);

        upgradeCostText.text = statsInfo.NextLevelCost.ToString();
        currentEventText.text = currentEvent;

        popupBody.alpha = 0.0f;
        popupBody.DOFade(1, fadingTime);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Drops the selected weapon; with clearText true its name is also wiped from the popup.
    /// </summary>
    public void SetWeaponInfoToNull(bool clearText)
    {
        selectedWeaponInfo = null;

        if (clearText)
        {
            selectedWeaponText.text = string.Empty;
        }
    }

    public void UpdateCurrentGold(int amount)
    {
        currentGoldText.text = amount.ToString();
    }
}
