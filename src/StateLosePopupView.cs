/*
 * Displays the stage-lose pop-up and turns its two button clicks into signals for the mediator.
 * The body fades in and out on unscaled time while a pause signal holds the game. After the
 * fade-in completes, a delayed call makes the "no thanks" group interactive and fades it in.
 */
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class StateLosePopupView : BaseView
{
	public Signal OnReviveButtonClick
	{
		get { return onReviveButtonClick; }
		set { onReviveButtonClick = value; }
	}

	public Signal OnNoThanksButtonClick
	{
		get { return onNoThanksButtonClick; }
		set { onNoThanksButtonClick = value; }
	}

	[Inject]
	public SetPauseGameSignal SetPauseGameSignal
	{
		get { return setPauseGameSignal; }
		set { setPauseGameSignal = value; }
	}

	public void Init()
	{
		// These signals exist only after Init, so listeners can be added to them only after this
		// call.
		OnReviveButtonClick = new Signal();
		OnNoThanksButtonClick = new Signal();

		reviveButton.onClick.AddListener(DispatchReviveButtonClick);
		noThanksButton.onClick.AddListener(DispatchNoThanksButtonClick);
	}

	/// <summary>
	/// Pauses the game and fades in on real time; the "no thanks" group comes noThanksDelay
	/// seconds after.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);

		// The group is reset on each show, so "no thanks" stays hidden and unclickable until the
		// delay passes again.
		noThanksGroup.alpha = 0f;
		noThanksGroup.interactable = false;
		popupBody.alpha = 0f;

		SetPauseGameSignal.Dispatch(true);
		popupBody.DOFade(1, fadingTime).SetUpdate(true).OnComplete(FinishShow);
	}

	/// <summary>
	/// Resumes the game, then fades out.
	/// </summary>
	public void Hide()
	{
		SetPauseGameSignal.Dispatch(false);

		popupBody.DOFade(0, fadingTime).SetUpdate(true).OnComplete(FinishHide);
	}

	private void DispatchReviveButtonClick()
	{
		OnReviveButtonClick.Dispatch();
	}

	private void DispatchNoThanksButtonClick()
	{
		OnNoThanksButtonClick.Dispatch();
	}

	private void ShowNoThanksGroup()
	{
		noThanksGroup.interactable = true;
		// The group becomes interactive before its fade starts, so it can be pressed while still
		// partly transparent.
		noThanksGroup.DOFade(1, fadingTime).SetUpdate(true);
	}

	private void FinishShow()
	{
		// The delay counts from the end of the fade-in, so with fadingTime 0.3 and noThanksDelay
		// 2, "no thanks" starts appearing 2.3 seconds after Show.
		DOVirtual.DelayedCall(noThanksDelay, ShowNoThanksGroup);
	}

	private void FinishHide()
	{
		gameObject.SetActive(false);
	}

	private Signal onReviveButtonClick;

	private Signal onNoThanksButtonClick;

	private SetPauseGameSignal setPauseGameSignal;

	[Header("References")]
	[SerializeField]
	private CanvasGroup popupBody;

	[SerializeField]
	private CanvasGroup noThanksGroup;

	[SerializeField]
	[Space]
	private Button noThanksButton;

	[SerializeField]
	private Button reviveButton;

	[Header("Animation Options")]
	[SerializeField]
	private float fadingTime;

	[SerializeField]
	private float noThanksDelay;
}
