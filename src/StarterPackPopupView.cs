/*
 * Shows a timed pop-up over a paused game. Show pauses play, activates the object, starts the
 * countdown to the given end date and fades the body in. Closing fades the body out, then
 * deactivates the object and resumes play.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StarterPackPopupView : BaseView

{

	[Inject]
	public SetPauseGameSignal SetPauseGameSignal
	{
		get { return setPauseGameSignal; }
		set { setPauseGameSignal = value; }
	}

	[Inject]
	public DateManager DateManager
	{
		get { return dateManager; }
		set { dateManager = value; }
	}

	/// <summary>
	/// Must run before the pop-up is used, or the close button does nothing; each further call adds
	/// another listener to the button.
	/// </summary>
	public void Init()
	{
		closeButton.onClick.AddListener(ProcessCloseButtonClick);
	}

	public void Show(DateTime endDate)
	{
		SetPauseGameSignal.Dispatch(true);
		gameObject.SetActive(true);
		timer.StartTimer(endDate);

		// The game is paused, so the fades run on unscaled time.
		popupBody.alpha = 0.0f;
		popupBody.DOFade(1, fadingTime).SetUpdate(true);
	}

	public void Hide()
	{
		popupBody.DOFade(0, fadingTime).SetUpdate(true).OnComplete(FinishHide);
	}


	private void ProcessCloseButtonClick()
	{
		Hide();
	}

	/// <summary>
	/// Resuming only after the fade-out keeps the game paused while the pop-up is still visible.
	/// </summary>
	private void FinishHide()
	{
		gameObject.SetActive(false);
		SetPauseGameSignal.Dispatch(false);
	}

	private SetPauseGameSignal setPauseGameSignal;

	private DateManager dateManager;

	[SerializeField]
	[Header("References")]
	private CanvasGroup popupBody;

	[SerializeField]
	[Space]
	private Button closeButton;

	[SerializeField]
	private TimerText timer;

	[SerializeField]
	[Header("Animation Options")]
	private float fadingTime;
}
