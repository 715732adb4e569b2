using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pop-up for the time-limited starter pack, with a countdown timer and a close button.
/// </summary>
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

	public void Init()
	{
	}

	/// <summary>
	/// endDate is the moment the offer runs out, handed over as a DateTime for the countdown.
	/// </summary>
	public void Show(DateTime endDate)
	{
	}

	public void Hide()
	{
	}


	private void ProcessCloseButtonClick()
	{
	}

	private void FinishHide()
	{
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
