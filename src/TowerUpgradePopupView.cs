/*
 * Drives a tower upgrade popup: button clicks become upgrade, sell and close signals, and the
 * texts come from a tower point's upgrade price, sell price and stage number. Show activates the
 * object and tweens the body in; Hide tweens it out and deactivates the object afterwards. The
 * close button only dispatches OnClosedPopUp, so a listener has to call Hide.
 */
using DG.Tweening;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TowerUpgradePopupView : BaseView
{
    public Signal OnUpgradeClickSignal { get; set; } = new Signal();
    public Signal OnSellButtonClick { get; set; } = new Signal();
    public Signal OnClosedPopUp { get; set; } = new Signal();

    [Header("References")]
    [SerializeField]
    private CanvasGroup popupBody;
    [Space]
    [SerializeField]
    private Button closeButton;
    [SerializeField]
    private Button upgradeButton;
    [SerializeField]
    private Button sellButton;
    [Space]
    [SerializeField]
    private TextMeshProUGUI upgradeCostText;
    [SerializeField]
    private TextMeshProUGUI sellCostText;
    [SerializeField]
    private TextMeshProUGUI currentLevelText;
    [Header("Animation Options")]
    [SerializeField]
    private float fadingTime = 0.3f;

    public Button SellTowerButton => sellButton;
    public Button UpgradeTowerButton => upgradeButton;
    public TextMeshProUGUI UpgradePriceText => upgradeCostText;

    /// <summary>
    /// Nothing is forwarded until this runs, and each call adds one more listener per button, so it
    /// is meant to run once.
    /// </summary>
    public void Init()
    {
        upgradeButton.onClick.AddListener(OnUpgradeButtonClick);
        sellButton.onClick.AddListener(OnSellTowerButtonClick);
        closeButton.onClick.AddListener(OnClosedPopUp.Dispatch);
    }

    public void SetUpgradeButtonInteractible(bool isInteractible)
    {
        upgradeButton.interactable = isInteractible;
    }

    public void Show(ITowerPoint towerPoint)
    {
        gameObject.SetActive(true);
        InitTexts(towerPoint);

        // Setting this first both accepts input and marks the popup as shown, which is the flag
        // Hide's completion callback reads.
        popupBody.blocksRaycasts = true;
        popupBody.DOFade(1, fadingTime);
        // SetUpdate(true) runs the scale tween on unscaled time, so it still plays while
        // Time.timeScale is 0.
        popupBody.transform.DOScale(new Vector3(1f, 1f, 1f), fadingTime).SetEase(Ease.OutBack).SetUpdate(true);
    }

    /// <summary>
    /// Public so the texts can be refreshed, for example after an upgrade, without replaying the
    /// show animation.
    /// </summary>
    public void InitTexts(ITowerPoint towerPoint)
    {
        upgradeCostText.text = towerPoint.CurrentUpgradePrice.ToString();
        sellCostText.text = towerPoint.SellPrice.ToString();
        currentLevelText.text = towerPoint.CurrentUpgradingStageNum.ToString();
    }

    public void Hide()
    {
        popupBody.blocksRaycasts = false;
        popupBody.DOFade(0, fadingTime);
        var hideTween = popupBody.transform.DOScale(new Vector3(0f, 0f, 0f), fadingTime).SetEase(Ease.InBack).SetUpdate(true);
        // The object is deactivated only when the scale tween finishes, otherwise the closing
        // animation would be cut off, and only if the popup was not shown again meanwhile.
        hideTween.OnComplete(() =>
        {
            if (!popupBody.blocksRaycasts) gameObject.SetActive(false);
        });
    }

    private void OnUpgradeButtonClick()
    {
        OnUpgradeClickSignal.Dispatch();
    }

    private void OnSellTowerButtonClick()
    {
        OnSellButtonClick.Dispatch();
    }
}
