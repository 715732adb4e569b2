/*
 * Connects the subscription offer popup to the purchase, ad and remote-config services. On
 * register it initializes the view and listens for purchase success and for show requests. Show
 * skips the popup and takes the purchased path when a subscription is active and the config says
 * not to show the offer again; otherwise it logs the impression and opens the view. ShowInter
 * first plays an interstitial ad if one is ready and opens the popup after it, subject to a remote
 * flag.
 */
using System;
using DG.Tweening;
using RenteVio.HomaBelly;
using strange.extensions.mediation.impl;
using UnityEngine;

public class SubscriptionPopupMediator : BaseMediator
{
	[Inject] public SubscriptionPopupView PopupView { get; set; }
	[Inject] public IAPManager IAPManager { get; set; }
	[Inject] public AdsManager AdsManager { get; set; }
	[Inject] public RemoteConfigOptions RemoteConfigOptions { get; set; }
	[Inject] public EventsManager EventsManager { get; set; }

	[Inject] public ApplySubscriptionSignal ApplySubscriptionSignal { get; set; }
	[Inject] public ShowSubscriptionPopupSignal ShowSubscriptionPopupSignal { get; set; }

	public override void OnRegister()
	{
		Debug.Log("[SubscriptionPopupMediator] - StartPopup.OnRegister()");

		PopupView.Init();

		//Signals
		PopupView.OnHidden.AddOnce(ProcessHidden);
		IAPManager.OnPurchaseSucceed.AddListener(ProcessPurchased);
		ShowSubscriptionPopupSignal.AddListener(Show);
	}

	public override void OnRemove()
	{
		Debug.Log("[SubscriptionPopupMediator] - StartPopup.OnRemove()");

		//Signals
		IAPManager.OnPurchaseSucceed.RemoveListener(ProcessPurchased);
		ShowSubscriptionPopupSignal.RemoveListener(Show);
	}

	public void ShowInter()
	{
		// Both branches run the same flag check and record the show time. When an ad is ready,
		// that check waits for the ad's completion callback, so the popup follows the ad.
		if (AdsManager.IsInterstitialAdReady())
		{
			AdsManager.ShowInterstitialAd(AppLovinInterstitialPlacement.FinalPopUp.ToString(), AdType.Interstitial, () =>
			{
				if (RemoteConfigOptions.GetShowIntersPopupSubsLV1())
				{
					Show();
					PopupView.DateManager.SetLastShowPopupSubsLV1Time(DateTime.Now.ToString());
				}
			});
		}
		else
		{
			if (RemoteConfigOptions.GetShowIntersPopupSubsLV1())
			{
				Show();
				PopupView.DateManager.SetLastShowPopupSubsLV1Time(DateTime.Now.ToString());
			}
		}
	}

	private void Show()
	{
		// An active subscription with re-showing turned off hides the view and dispatches
		// ApplySubscriptionSignal without logging a show.
		if (IAPManager.IsSubscriptionActive() && !RemoteConfigOptions.GetShowSubIfSubscribed())
		{
			ProcessPurchased();
			return;
		}

		EventsManager.LogSubscriptionShown();
		PopupView.Show();
	}

	private void ProcessPurchased()
	{
		// The view's Hide unpauses the game and raises OnHidden before the subscription signal
		// goes out.
		PopupView.Hide();
		ApplySubscriptionSignal.Dispatch();
	}

	private void ProcessHidden()
	{
	}
}
