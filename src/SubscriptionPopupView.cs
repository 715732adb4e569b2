/*
 * Drives the subscription screen as a pausing popup. Init hooks the screen's close and
 * failed-purchase events and starts the screen hidden. Show pauses the game, listens for processed
 * purchases on the IAPManager singleton and transitions the screen in. Hide undoes each of these
 * and then raises OnHidden for the mediator.
 */
using DG.Tweening;
using RenteVio.Internal.MetaSystems;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class SubscriptionPopupView : BaseView
{
	public Signal OnHidden { get; private set; } = new Signal();

	[Inject] public SetPauseGameSignal SetPauseGameSignal { get; set; }
	[Inject] public DateManager DateManager { get; set; }

	[SerializeField, Header("References")] private SubscriptionScreen subscriptionScreen = default;
	[SerializeField, Space] private CanvasGroup popupBody = default;
	[SerializeField] private Button closeButton = default;

	[SerializeField, Header("Animation Options")]
	private float fadingTime = 0.6f;

	public void Init()
	{
		subscriptionScreen.OnClosed.AddListener(Hide);
		subscriptionScreen.OnPurchaseFailed.AddListener(OnPurchaseFailed);
		// Nothing is visible until Show transitions the screen in.
		subscriptionScreen.TransitionOut(true);
	}

	private void OnPurchaseProcessed()
	{
		Hide();
	}

	/// <summary>
	/// The offer stays open for another try.
	/// </summary>
	private void OnPurchaseFailed()
	{
		Debug.Log("[SubscriptionPopupView] The purchase failed; the offer stays open.");
	}

	public void Show()
	{
		// Added on every Show and removed on Hide.
		IAPManager.Instance.OnPurchaseProcessed.AddListener(OnPurchaseProcessed);

		SetPauseGameSignal.Dispatch(true);
		subscriptionScreen.TransitionIn(true);
	}

	public void Hide()
	{
		// A purchase processed while the popup is closed therefore does not reach Hide again.
		IAPManager.Instance.OnPurchaseProcessed.RemoveListener(OnPurchaseProcessed);
		subscriptionScreen.TransitionOut(true);
		SetPauseGameSignal.Dispatch(false);
		// OnHidden fires last, after the game has been unpaused.
		OnHidden.Dispatch();
	}
}
