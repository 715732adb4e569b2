/*
 * Runs the sell and upgrade popup for one selected tower point. A show signal stores the point,
 * opens the view, rebinds both buttons and refreshes the price. Coin changes refresh it again
 * while a point is selected. Selling credits coins and then sells the point. Upgrading debits the
 * upgrade price and then upgrades. Both actions close the popup, which clears the selection.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class TowerUpgradePopupMediator : BaseMediator
{
	[Inject] public TowerUpgradePopupView PopupView { get; set; }
	[Inject] public CurrencyManager CurrencyManager { get; set; }
	[Inject] public DataManager DataManager { get; set; }

	[Inject] public ShowUpgradeTowerPopupSignal ShowUpgradeTowerPopupSignal { get; set; }
	[Inject] public HideUpgradeTowerPopupSignal HideUpgradeTowerPopupSignal { get; set; }
	[Inject] public OnCurrencyAmountUpdatedSignal OnCurrencyAmountUpdatedSignal { get; set; }

	/// <summary>
	/// Set by Show and cleared by Hide. Every handler checks this field and its Tower for null
	/// before acting.
	/// </summary>
	private ITowerPoint selectedPoint;

	public override void OnRegister()
	{
		Debug.Log("[TowerUpgradePopupMediator] - Begin OnRegister");

		PopupView.Init();
		PopupView.OnClosedPopUp.AddListener(Hide);

		ShowUpgradeTowerPopupSignal.AddListener(Show);
		HideUpgradeTowerPopupSignal.AddListener(Hide);
		OnCurrencyAmountUpdatedSignal.AddListener(ProcessCurrencyAmountUpdated);

		Debug.Log("[TowerUpgradePopupMediator] - End OnRegister");
	}

	public override void OnRemove()
	{
		Debug.Log("[TowerUpgradePopupMediator] - Begin OnRemove");

		ShowUpgradeTowerPopupSignal.RemoveListener(Show);
		HideUpgradeTowerPopupSignal.RemoveListener(Hide);
		OnCurrencyAmountUpdatedSignal.RemoveListener(ProcessCurrencyAmountUpdated);

		Debug.Log("[TowerUpgradePopupMediator] - End OnRemove");
	}

	private void Show(ITowerPoint towerPoint)
	{
		// The point is stored before the check, so a point without a tower still replaces the
		// previous selection but opens nothing.
		selectedPoint = towerPoint;

		if (selectedPoint == null || selectedPoint.Tower == null)
		{
			return;
		}

		PopupView.Show(towerPoint);

		// Clearing before adding leaves exactly one handler per button, however often Show runs.
		PopupView.SellTowerButton.onClick.RemoveAllListeners();
		PopupView.SellTowerButton.onClick.AddListener(ProcessSellTower);

		PopupView.UpgradeTowerButton.onClick.RemoveAllListeners();
		PopupView.UpgradeTowerButton.onClick.AddListener(ProcessUpgradeTower);

		UpdatePopup();
	}

	private void Hide()
	{
		// A point whose tower is gone is only deselected, without DisplayAsMenu(false).
		if (selectedPoint != null && selectedPoint.Tower != null)
		{
			selectedPoint.DisplayAsMenu(false);
		}

		selectedPoint = null;

		PopupView.Hide();
	}

	private void ProcessSellTower()
	{
		Debug.Log("[TowerUpgradePopupMediator] - Begin Process SellTower");

		if (selectedPoint == null || selectedPoint.Tower == null)
		{
			return;
		}

		// Gold is credited before the tower is sold, because the price is read from the point's
		// current stage.
		CurrencyManager.AddCurrency(CurrencyType.Coins, selectedPoint.SellPrice);

		selectedPoint.Sell();

		// The Hide that follows calls DisplayAsMenu(false) only if the point still reports a
		// Tower.
		selectedPoint.DisplayAsMenu();

		Hide();

		Debug.Log("[TowerUpgradePopupMediator] - End Process SellTower");
	}

	private void ProcessUpgradeTower()
	{
		Debug.Log("[TowerUpgradePopupMediator] - Begin Process UpgradeTower");

		if (selectedPoint == null || selectedPoint.Tower == null)
		{
			return;
		}

		// The upgrade button is enabled only when Gold covers this price, as set in UpdatePopup.
		CurrencyManager.RemoveCurrency(CurrencyType.Coins, selectedPoint.CurrentUpgradePrice);

		selectedPoint.Upgrade();

		Hide();

		Debug.Log("[TowerUpgradePopupMediator] - End Process UpgradeTower");
	}

	private void ProcessCurrencyAmountUpdated(CurrencyType type)
	{
		// Changes to other currency types leave the popup unchanged.
		if (type != CurrencyType.Coins)
		{
			return;
		}

		UpdatePopup();
	}

	private void UpdatePopup()
	{
		if (selectedPoint != null && selectedPoint.Tower != null)
		{
			// Example: gold 50 and price 60 disable the button and show "Not Enough!".
			PopupView.UpgradeTowerButton.SetEnabled(CurrencyManager.Gold >= selectedPoint.CurrentUpgradePrice);

			// With enough gold and a price of 60, the text reads "-60" followed by the token
			// sprite.
			PopupView.UpgradePriceText.text = CurrencyManager.Gold >= selectedPoint.CurrentUpgradePrice ? "-" + selectedPoint.CurrentUpgradePrice + "<sprite name=\"Token\">" : "Not Enough! " + "<sprite name=\"Token\">";
		}
	}
}
