/*
 * Connects the stage-lose pop-up to the game. A show signal records the loss and opens the view.
 * "No thanks" loses the stage and may show an interstitial. Revive plays a rewarded ad, and when
 * that ad ends the pop-up hides and the revive and respawn signals are dispatched. The isShown
 * flag keeps repeated show signals from reopening the pop-up, and Hide clears it. The rewarded-ad
 * end and failure handlers are attached to AdsManager while the pop-up is open, and RemoveEvents
 * detaches them on hide, on a failed rewarded ad and on removal.
 */
using RenteVio.HomaBelly;

public class StateLosePopupMediator : BaseMediator
{
	[Inject]
	public StateLosePopupView PopupView
	{
		get { return popupView; }
		set { popupView = value; }
	}

	[Inject]
	public CurrencyManager CurrencyManager
	{
		get { return currencyManager; }
		set { currencyManager = value; }
	}

	[Inject]
	public IGameModel GameModel
	{
		get { return gameModel; }
		set { gameModel = value; }
	}

	[Inject]
	public CommonOptions CommonOptions
	{
		get { return commonOptions; }
		set { commonOptions = value; }
	}

	[Inject]
	public EventsManager EventsManager
	{
		get { return eventsManager; }
		set { eventsManager = value; }
	}

	[Inject]
	public AdsManager AdsManager
	{
		get { return adsManager; }
		set { adsManager = value; }
	}

	[Inject]
	public RemoteConfigOptions RemoteConfigOptions
	{
		get { return remoteConfigOptions; }
		set { remoteConfigOptions = value; }
	}

	[Inject]
	public StatesManager StatesManager
	{
		get { return statesManager; }
		set { statesManager = value; }
	}

	[Inject]
	public ShowStateLosePopupSignal ShowStateLosePopupSignal
	{
		get { return showStateLosePopupSignal; }
		set { showStateLosePopupSignal = value; }
	}

	[Inject]
	public ProcessStateLoseSignal ProcessStateLoseSignal
	{
		get { return processStateLoseSignal; }
		set { processStateLoseSignal = value; }
	}

	[Inject]
	public ReviveBaseSignal ReviveBaseSignal
	{
		get { return reviveBaseSignal; }
		set { reviveBaseSignal = value; }
	}

	[Inject]
	public RespawnPlayerSignal RespawnPlayerSignal
	{
		get { return respawnPlayerSignal; }
		set { respawnPlayerSignal = value; }
	}

	public override void OnRegister()
	{
		// Init creates the view's click signals, so it must run before listeners are added to them
		// below.
		PopupView.Init();

		PopupView.OnNoThanksButtonClick.AddListener(ProcessNoThanksButtonClick);
		PopupView.OnReviveButtonClick.AddListener(ProcessReviveButtonClick);

		ShowStateLosePopupSignal.AddListener(Show);
	}

	public override void OnRemove()
	{
		PopupView.OnNoThanksButtonClick.RemoveListener(ProcessNoThanksButtonClick);
		PopupView.OnReviveButtonClick.RemoveListener(ProcessReviveButtonClick);

		ShowStateLosePopupSignal.RemoveListener(Show);
		// Also detaches the ad handlers, in case the mediator is removed while the pop-up is still
		// open.
		RemoveEvents();
	}

	/// <summary>
	/// Records the loss and opens the pop-up once, however many times the loss is reported.
	/// </summary>
	private void Show()
	{
		if (isShown)
		{
			return;
		}

		isShown = true;
		ProcessStateLoseSignal.Dispatch();

		AdsManager.RewardedEnd += ProcessReviveRewardedEnd;
		AdsManager.RewardedFailed += ProcessRewardedFailed;

		PopupView.Show();
	}

	private void Hide()
	{
		RemoveEvents();

		PopupView.Hide();
		// Cleared last, so the next show signal opens the pop-up again.
		isShown = false;
	}

	/// <summary>
	/// Gives up: the stage is lost and its enemies cleared; an interstitial may follow, when remote
	/// config enables one there.
	/// </summary>
	private void ProcessNoThanksButtonClick()
	{
		Hide();

		// Hide runs first, so the view's resume signal is sent before the stage is marked lost.
		StatesManager.ProcessCurrentStateLose();

		if (RemoteConfigOptions.EnableIntersOnCampDestroyed)
		{
			AdsManager.ShowInter(AppLovinInterstitialPlacement.FinalPopUp.ToString(), true);
		}
	}

	private void ProcessReviveButtonClick()
	{
		EventsManager.LogReviveButtonClick();

		// The ad's end and failure are handled again, even after a failed one.
		RemoveEvents();
		// Removing before adding leaves at most one subscription of each handler, so repeated
		// clicks cannot make one finished ad revive twice.
		AdsManager.RewardedEnd += ProcessReviveRewardedEnd;
		AdsManager.RewardedFailed += ProcessRewardedFailed;
		AdsManager.ShowRewarded(ReviveBaseAdName);
	}

	private void ProcessReviveRewardedEnd(VideoAdReward videoReward, AdInfo adInfo)
	{
		// Hide detaches both handlers before the signals go out, so a later rewarded-ad end no
		// longer reaches this method.
		Hide();

		ReviveBaseSignal.Dispatch();
		RespawnPlayerSignal.Dispatch();
		EventsManager.LogReviveFinished();
	}

	/// <summary>
	/// As on the win pop-up, a failed rewarded ad ends this pop-up's ad handling until the revive
	/// button is pressed again.
	/// </summary>
	private void ProcessRewardedFailed(AdInfo adInfo)
	{
		// A failed ad of any other type leaves the handlers attached.
		if (adInfo.AdType == AdType.REWARDED)
		{
			RemoveEvents();
		}
	}

	private void RemoveEvents()
	{
		AdsManager.RewardedEnd -= ProcessReviveRewardedEnd;
		AdsManager.RewardedFailed -= ProcessRewardedFailed;
	}

	private StateLosePopupView popupView;

	private CurrencyManager currencyManager;

	private IGameModel gameModel;

	private CommonOptions commonOptions;

	private EventsManager eventsManager;

	private AdsManager adsManager;

	private RemoteConfigOptions remoteConfigOptions;

	private StatesManager statesManager;

	private ShowStateLosePopupSignal showStateLosePopupSignal;

	private ProcessStateLoseSignal processStateLoseSignal;

	private ReviveBaseSignal reviveBaseSignal;

	private RespawnPlayerSignal respawnPlayerSignal;

	private bool isShown;

	/// <summary>
	/// Placement name passed to ShowRewarded for the revive ad.
	/// </summary>
	private const string ReviveBaseAdName = "revive_base";
}
