using System;
using UnityEngine;

/// <summary>
/// Mediator for the starter pack offer: opens it on ShowStarterPackPopupSignal from the stage the
/// remote config names, while the pack is not bought and its offer time (counted from its first
/// show) has not run out, and closes it once the pack is bought.
/// </summary>
public class StarterPackPopupMediator : BaseMediator
{
	[Inject] public StarterPackPopupView PopupView { get; set; }
	[Inject] public IAPManager IAPManager { get; set; }
	[Inject] public DataManager DataManager { get; set; }
	[Inject] public StatesManager StatesManager { get; set; }
	[Inject] public RemoteConfigOptions RemoteConfigOptions { get; set; }
	[Inject] public EventsManager EventsManager { get; set; }

	[Inject] public ShowStarterPackPopupSignal ShowStarterPackPopupSignal { get; set; }

	public override void OnRegister()
	{
		PopupView.Init();

		ShowStarterPackPopupSignal.AddListener(Show);
		IAPManager.OnPurchaseSucceed.AddListener(ProcessPurchased);
		IAPManager.OnPurchaseFailed.AddListener(ProcessPurchaseFailed);
	}

	public override void OnRemove()
	{
		ShowStarterPackPopupSignal.RemoveListener(Show);
		IAPManager.OnPurchaseSucceed.RemoveListener(ProcessPurchased);
		IAPManager.OnPurchaseFailed.RemoveListener(ProcessPurchaseFailed);
	}

	private void Show()
	{
		if (IAPManager.IsStarterPackPurchased() || StatesManager.CurrentEnemyStateNum < RemoteConfigOptions.StarterPackShowingStateNum)
		{
			return;
		}

		SaveInfo saveInfo = DataManager.SaveInfo;
		if (saveInfo.StarterPackShowingDate == DateTime.MinValue)
		{
			saveInfo.StarterPackShowingDate = DateTime.UtcNow;
			DataManager.SaveData();
		}

		DateTime endDate = saveInfo.StarterPackShowingDate.AddSeconds(RemoteConfigOptions.StarterPackShowingSeconds);
		if (endDate <= DateTime.UtcNow)
		{
			return;
		}

		EventsManager.LogStarterPackShown();
		PopupView.Show(endDate);
	}

	private void ProcessPurchased()
	{
		if (PopupView.gameObject.activeSelf && IAPManager.IsStarterPackPurchased())
		{
			PopupView.Hide();
		}
	}

	/// <summary>
	/// The offer stays open for another try.
	/// </summary>
	private void ProcessPurchaseFailed()
	{
		if (PopupView.gameObject.activeSelf)
		{
			Debug.Log("[StarterPackPopupMediator] The purchase failed; the offer stays open.");
		}
	}
}
