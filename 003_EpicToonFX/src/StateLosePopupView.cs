using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lose pop-up view. It only raises click signals and runs the fades, and leaves game logic to its
/// mediator.
/// </summary>
public class StateLosePopupView : BaseView
{
	/// <summary>
	/// These signals are plain Signal objects without injection, so they are created here and the
	/// mediator listens to them.
	/// </summary>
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
	}

	public void Show()
	{
	}

	public void Hide()
	{
	}

	private void DispatchReviveButtonClick()
	{
	}

	private void DispatchNoThanksButtonClick()
	{
	}

	private void ShowNoThanksGroup()
	{
	}

	private void FinishShow()
	{
	}

	private void FinishHide()
	{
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

	/// <summary>
	/// Wait before the "no thanks" group appears, giving the revive offer a moment on screen alone.
	/// </summary>
	[SerializeField]
	private float noThanksDelay;
}
