using DG.Tweening;
using RenteVio.Internal.MetaSystems;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View that pauses the game while the subscription screen is shown.
/// </summary>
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
		// Hide only plays the screen's exit transition; it does not dispatch OnHidden or unpause
		// the game.
		subscriptionScreen.OnClosed.AddListener(Hide);
		subscriptionScreen.OnPurchaseFailed.AddListener(OnPurchaseFailed);
		// Starts the screen hidden so nothing shows before Show is called.
		subscriptionScreen.TransitionOut(true);
	}

	private void OnPurchaseProcessed()
	{
		// Removing itself keeps the listener one-shot per Show, so repeated shows do not stack
		// hide calls.
		IAPManager.Instance.OnPurchaseProcessed.RemoveListener(OnPurchaseProcessed);

		Hide();
	}

	private void OnPurchaseFailed()
	{
		IAPManager.Instance.OnPurchaseFailed.RemoveListener(OnPurchaseFailed);
	}

	public void Show()
	{
		// Added on every Show and removed only when a purchase is processed.
		IAPManager.Instance.OnPurchaseProcessed.AddListener(OnPurchaseProcessed);

		SetPauseGameSignal.Dispatch(true);
		subscriptionScreen.TransitionIn(true);
	}

	public void Hide()
	{
		subscriptionScreen.TransitionOut(true);
	}
}
