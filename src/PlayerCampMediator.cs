/*
 * Connects the camp view to game-wide services and events. On registration it binds the view,
 * loads its data from the game model, subscribes handlers for upgrade, heal, attack, revive, stats
 * and win events, and restores the camp's saved placement; OnRemove undoes the same subscriptions.
 * The view's trigger callbacks react mainly to colliders on the CombatUnit layer. These callbacks
 * show or hide the upgrade popup, keep the view's grabbed-target list in step with who is inside,
 * and spend gold on repairs on a timer that the popup signal resets.
 */
using System;
using System.Linq;
using UnityEngine;
using strange.extensions.signal.impl;



public class PlayerCampMediator : BaseMediator, ITriggerEventsListener
{
    [Inject] public PlayerCampView PlayerCampView { get; set; }
    [Inject] public IGameModel GameModel { get; set; }
    [Inject] public StatesManager StatesManager { get; set; }
    [Inject] public StatesOptions StatesOptions { get; set; }
    [Inject] public DataManager DataManager { get; set; }
    [Inject] public CommonOptions CommonOptions { get; set; }

    [Inject] public CurrencyManager CurrencyManager { get; set; }
    [Inject] public StatsHelper StatsHelper { get; set; }
    [Inject] public EventsManager EventsManager { get; set; }
    [Inject] public PlayerOptions PlayerOptions { get; set; }
    [Inject] public OnPlayerCampAttackedSignal OnPlayerCampAttacked { get; set; }
    [Inject] public ShowUpgradeCampPopupSignal ShowUpgradeCampPopupSignal { get; set; }

    [Inject] public HideUpgradeCampPopupSignal HideUpgradeCampPopupSignal { get; set; }
    [Inject] public ProcessStateWinSignal ProcessLevelWinSignal { get; set; }
    [Inject] public SpawnCampTowerPointsSignal SpawnCampTowerPointsSignal { get; set; }
    [Inject] public ReviveBaseSignal ReviveBaseSignal { get; set; }
    [Inject] public CampStatsUpdatedSignal CampStatsUpdatedSignal { get; set; }

    /// <summary>
    /// Seconds accumulated toward the next repair payment. It is reset after each payment and
    /// whenever the upgrade popup signal fires, which happens on every CombatUnit entry, so the
    /// first payment waits a full pay delay.
    /// </summary>
    private float currentDelayTime;

    public override void OnRegister ()
    {
        try
        {
            // The view receives this mediator as its trigger listener, and OnRemove detaches it.
            // ConfigureData runs before any handler is wired, so the view already holds model data
            // when the first event arrives.
            PlayerCampView.Init (this);
            PlayerCampView.ConfigureData (GameModel);

            // The level upgrade is a C# event while the rest are signals; OnRemove removes each of
            // these eight subscriptions.
            EventsManager.OnCampLevelUpgradeSignal += ProcessCampUpgraded;
            EventsManager.OnCampHealthUpgradeSignal.AddListener (ProcessCampHealed);

            ShowUpgradeCampPopupSignal.AddListener (ResetPayDelay);
            SpawnCampTowerPointsSignal.AddListener (SpawnCampTowerPoints);
            OnPlayerCampAttacked.AddListener (ProcessPlayerCampAttacked);
            ReviveBaseSignal.AddListener (ProcessRevive);
            CampStatsUpdatedSignal.AddListener (ProcessStatsUpdated);
            ProcessLevelWinSignal.AddListener (ProcessLevelWin);
            SetCampSavedPosition ();
        }
        catch (Exception exception)
        {
            // If a step throws, the remaining subscriptions and the saved-position restore are
            // skipped. The exception is only logged, not rethrown.
            exception.LogOnCrashlytics (typeof (PlayerCampMediator));
        }
    }

    public override void OnRemove ()
    {
        try
        {
            PlayerCampView.RemoveEventSentListener (this);
            EventsManager.OnCampLevelUpgradeSignal -= ProcessCampUpgraded;
            EventsManager.OnCampHealthUpgradeSignal.RemoveListener (ProcessCampHealed);
            ShowUpgradeCampPopupSignal.RemoveListener (ResetPayDelay);
            OnPlayerCampAttacked.RemoveListener (ProcessPlayerCampAttacked);
            SpawnCampTowerPointsSignal.RemoveListener (SpawnCampTowerPoints);
            ReviveBaseSignal.RemoveListener (ProcessRevive);
            CampStatsUpdatedSignal.RemoveListener (ProcessStatsUpdated);
            ProcessLevelWinSignal.RemoveListener (ProcessLevelWin);
        }
        catch (Exception exception)
        {
            exception.LogOnCrashlytics (typeof (PlayerCampMediator));
        }
    }
    
    public void OnTriggerEnterSent (Collider collider)
    {
        try
        {
            // This check comes before the layer filter. A capture-point collider therefore awards
            // base-captured coins whenever camp health is zero or below, whatever its layer.
            if (PlayerCampView.HealthData.CurrentHealth <= 0f && collider.IsCombatUnitCapturePoint ())
                collider.GetComponent<RealUnitView> ().EndlessEncounterUnitView.AwardBaseCapturedCoins ();
            
            if (collider.gameObject.layer != LayerMask.NameToLayer ("CombatUnit"))
                return;
            
            // The hero stepping into the camp opens its upgrade popup.
            ShowUpgradeCampPopupSignal.Dispatch ();

            // A CombatUnit-layer collider without ITargetable still opens the popup but is never
            // grabbed.
            var _targetable = collider.GetComponent<ITargetable> ();

            if (_targetable == null)
                return;
            
            PlayerCampView.TargetsGrabbed.Add (_targetable);
            PlayerCampView.HandleGrabbedTargets ();
        }
        catch (Exception exception)
        {
            exception.LogOnCrashlytics (typeof (PlayerCampMediator));
        }
    }

    public void OnTriggerExitSent (Collider collider)
    {
        try
        {
            if (collider.gameObject.layer != LayerMask.NameToLayer ("CombatUnit"))
                return;

            // The popup is hidden before the ITargetable check, so any CombatUnit-layer collider
            // leaving the trigger hides it.
            HideUpgradeCampPopupSignal.Dispatch ();
            
            var _targetable = collider.GetComponent<ITargetable> ();

            if (_targetable == null)
                return;
            
            if (PlayerCampView.TargetsGrabbed.Contains (_targetable))
                PlayerCampView.TargetsGrabbed.Remove (_targetable);
        }
        catch (Exception exception)
        {
            exception.LogOnCrashlytics (typeof (PlayerCampMediator));
        }
    }

    public void OnTriggerStaySent (Collider collider)
    {
        try
        {
            if (collider.gameObject.layer != LayerMask.NameToLayer ("CombatUnit"))
                return;

            // The hero standing in the camp pays for its repair, one coin sequence per pay delay,
            // up to the full repair price or the coins held.
            currentDelayTime += Time.deltaTime;
            // While the camp is at max hit points or gold is zero, the timer keeps growing, so
            // payment fires on the first qualifying step afterwards. Example: PayDelayTime 0.5
            // with 0.02 s steps pays after 25 steps; with 30 gold and a full repair price of 120,
            // 30 is paid.
            if (currentDelayTime >= PlayerCampView.PayDelayTime && !PlayerCampView.IsMaxHitPoints && CurrencyManager.Gold > 0)
            {
                currentDelayTime = 0f;
                int _payAmount = Math.Min (CurrencyManager.Gold, PlayerCampView.GetCurrentFullHpRepairPrice ());
                CurrencyManager.RemoveCurrency (CurrencyType.Coins, _payAmount);
                PlayerCampView.StartCoinPayingSequence (_payAmount);
            }
            
            var _targetable = collider.GetComponent<ITargetable> ();

            if (_targetable == null)
                return;
            
            // Stay re-adds a target that is inside but missing from the list, and the Contains
            // check keeps it from being added twice.
            if (!PlayerCampView.TargetsGrabbed.Contains (_targetable))
                PlayerCampView.TargetsGrabbed.Add (_targetable);
        }
        catch (Exception exception)
        {
            exception.LogOnCrashlytics (typeof (PlayerCampMediator));
        }
    }

    

    private void ProcessCampUpgraded ()
    {
        PlayerCampView.ConfigureData (GameModel);
        // The increment comes after ConfigureData, so the level it loads is then raised by one.
        PlayerCampView.PlayerCampData.CurrentLevel++;
    }

    private void ProcessCampHealed ()
    {
        PlayerCampView.ConfigureData (GameModel);
        // Health is filled after reloading data, so MaxHealth is the freshly configured value, and
        // the proportion is set to match.
        PlayerCampView.HealthData.CurrentHealth = PlayerCampView.HealthData.MaxHealth;
        PlayerCampView.HealthData.CurrentHealthProportion = 1f;
    }


    private void ResetPayDelay ()
    {
        currentDelayTime = 0f;
    }

    private void ProcessPlayerCampAttacked (float damageAmount)
    {
        // Damage is passed to the health bar as a negative delta, and the events manager records
        // that the camp has been attacked.
        PlayerCampView.SetHealthBarValue (-damageAmount, true);
        EventsManager.CampAttackedSoFar = true;
    }

    private void SetCampSavedPosition ()
    {
        // Both branches apply the stored position and rotation. After the first placement, each
        // later registration writes the transform back into the options; the first registration
        // only marks the camp as placed.
        PlayerOptions.isCampMoved = false;

        Vector3 _savedPosition = Vector3.zero;
        Quaternion _savedRotation = Quaternion.identity;

        PlayerOptions.GetCampSavedPositionAndRotation (out _savedPosition, out _savedRotation);

        if (PlayerOptions.IsCampInitiallyPlaced ())
        {
            PlayerCampView.CampVisual.transform.position = _savedPosition;
            PlayerCampView.CampVisual.transform.rotation = _savedRotation;

            PlayerOptions.SaveCampPositionAndRotation (PlayerCampView.CampVisual.transform);
        }
        else
        {
            PlayerCampView.CampVisual.transform.position = _savedPosition;
            PlayerCampView.CampVisual.transform.rotation = _savedRotation;
            PlayerOptions.SetCampInitiallyPlaced ();
        }
    }

    private void ProcessLevelWin ()
    {
        PlayerCampView.SelectHeroesPopup.gameObject.SetActive (true);
        CommonOptions.ShowProceedBtn = true;
    }

    private void SpawnCampTowerPoints ()
    {
        PlayerCampView.SpawnCampTowerPoints ();
    }

    private void ProcessRevive ()
    {
        var _winnerList = PlayerOptions.SimulationData.Winner;
        // Only the first winner whose MatchType is "Classic" is used, and with no match no
        // teleport happens.
        var _winner = _winnerList.Find (value => value.MatchType == "Classic");

        if (_winner != null)
            PlayerCampView.HandleTeleport (_winner);
    }

    private void ProcessStatsUpdated ()
    {
        // The view and the helper refresh first, so the lookups below read updated stats.
        PlayerCampView.UpdateStats ();
        StatsHelper.UpdateCurrentCampStatsInfo ();
        // For each stat name, in the order CampStatsNamePair enumerates its values, the loop
        // combines three things through GetStatsValue with the fixed "0,0" argument. These are the
        // view's base fight power, defense and health, the slot index from DataPath.All, and the
        // player's upgrade, temporary buff and ability values.
        for (var i = 0; i < PlayerCampView.CampStatsNamePair.Count; i++)
        {
            // ElementAt walks the values from the start on every pass.
            var _campStatsName = PlayerCampView.CampStatsNamePair.Values.ElementAt (i);
            var _campStatsInfo = PlayerCampView.CampStatsInfo.s.Find (value => value.stats_name == _campStatsName);
            var _indexToAssign = DataPath.All.FindIndex (value => value.StatsName == _campStatsName);
            var _currentCampStatsInfo = GameModel.PlayerData.CurrentCampStatsInfo.Find (value => value.Stats_name == _campStatsName);

            var _selectedValue = StatsHelper.GetStatsValue (
                _campStatsInfo.fight_power,
                _campStatsInfo.defense,
                _campStatsInfo.health, "0,0",
                _currentCampStatsInfo.Upgrade_stats_value,
                _currentCampStatsInfo.Temp_buff_stats_value,
                _currentCampStatsInfo.Ability_stats_value
            );

            // The result goes to the UI slot at the DataPath.All index, so slot order follows
            // DataPath.All rather than the dictionary.
            var _uiToAssign = PlayerCampView.SpawnedCampDataView [_indexToAssign];
            _uiToAssign.Configure (_indexToAssign, _selectedValue);
        }
    }
}
