/*
 * Gives the debug console buttons that act on the running game: each action on the component calls
 * the static wrapper, which holds the managers and signals that do the work. Awake builds a fresh
 * wrapper, passes it to Injector.SmartInject, calls Init and makes it the static Wrapper. If a
 * wrapper already existed, its ad placement enable states are copied onto the new one. Actions go
 * through Wrapper, so they need a Debugger to have woken first.
 */
using System.Linq;
using DG.Tweening;
using RenteVio.HomaBelly;
using RenteVio.HomaConsole.Core.Attributes;
using MoreMountains.NiceVibrations;
using UnityEngine;

/// <summary>
/// Contains debug console actions to control the game.
/// </summary>
[DebuggableClass]
public class Debugger : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last Debugger to wake is the one exposed here.
    /// </summary>
    public static Debugger I;
    private static DebuggerWrapper debuggerWrapper;
    [DebuggableField] public HapticTypes HapticType;
    [DebuggableField] public bool EnableShooting = true;
    /// <summary>
    /// 1-based stage number read by LoadEnemyState; 0 or a number past the stage count loads
    /// nothing.
    /// </summary>
    [DebuggableField] public int LoadedStateNumber;

    public static DebuggerWrapper Wrapper { get; set; }

    private void Awake()
    {
        I = this;
        debuggerWrapper = new DebuggerWrapper();
        Injector.SmartInject(debuggerWrapper);
        debuggerWrapper.Init();

        // Kept so the states set through the earlier wrapper survive the swap; on the first Awake
        // it is null and nothing is copied.
        DebuggerWrapper originalWrapper = Wrapper;
        Wrapper = debuggerWrapper;
        if (originalWrapper != null)
            Wrapper.AdsManager.AdsPlacementsEnableStates = originalWrapper.AdsManager.AdsPlacementsEnableStates;
    }

    #region Console actions

    [DebuggableAction(Name = "Load Enemy State")]
    public void LoadEnemyState()
    {
        // Uses the field's value at the moment the action is pressed.
        Wrapper.LoadEnemyState(LoadedStateNumber);
    }

    [DebuggableAction(Name = "Win Level")]
    public void WinLevel()
    {
        Wrapper.WinLevel();
    }

    [DebuggableAction(Name = "Lose Level")]
    public void LoseLevel()
    {
        Wrapper.LoseLevel();
    }

    [DebuggableAction(Name = "Add 50 Coins")]
    public void Add50Coins()
    {
        Wrapper.Add50Coins();
    }

    [DebuggableAction(Name = "Add Player 100 Level Xp")]
    public void Add100Xp()
    {
        Wrapper.Add100Xp();
    }

    [DebuggableAction(Name = "Delete Saves")]
    public void DeleteSaves()
    {
        Wrapper.DeleteSaves();
    }

    #endregion Console actions
}

/// <summary>
/// Holds the injected managers and signals the console actions use; its properties are filled by
/// injection and must be set before any action runs.
/// </summary>
public class DebuggerWrapper
{
    #region Injections

    [Inject] public CurrencyManager CurrencyManager { get; set; }
    [Inject] public DataManager DataManager { get; set; }
    [Inject] public AdsManager AdsManager { get; set; }
    [Inject] public ReviveBaseSignal ReviveBaseSignal { get; set; }
    [Inject] public StartStateLoseEffectSignal StartStateLoseEffectSignal { get; set; }
    [Inject] public AddPlayerXpSignal AddPlayerXpSignal { get; set; }
    [Inject] public ForceWinLevelSignal ForceWinLevelSignal { get; set; }
    [Inject] public KillAllEnemiesSignal KillAllEnemiesSignal { get; set; }
    [Inject] public ResetPlayerProgressSignal ResetPlayerProgressSignal { get; set; }

    [PostConstruct]
    public void Init()
    {
    }

    #endregion Injections

    #region Console actions
    
    /// <summary>
    /// Saves the stage of that number (1 for the first, in the stages' order) as the current one;
    /// the next start loads it. A number with no stage changes nothing.
    /// </summary>
    public void LoadEnemyState(int stateNum)
    {
        // The number is shifted to a 0-based index into the keys in their enumeration order: 1
        // gives index 0, the first key; 0 gives index -1, which ElementAtOrDefault answers with
        // null, as it does for any index past the end.
        IEnemyState state = DataManager.BarrackStatesInfo.Keys.ElementAtOrDefault(stateNum - 1);
        // No stage found means nothing is changed or saved.
        if (state == null) return;

        // The stage is stored by name, not by object.
        DataManager.CurrentEnemyStateKey.Value = state.StateName;
        // Its return value is not used.
        DataManager.GetStateInfo(state.StateName);
        // Writes the new current stage to storage so it persists.
        DataManager.SaveData();
    }

    /// <summary>
    /// Every enemy in play dies, so a stage under attack is won as by the player.
    /// </summary>
    public void WinLevel()
    {
        // The win signal is dispatched before every enemy is killed.
        ForceWinLevelSignal.Dispatch();
        KillAllEnemiesSignal.Dispatch(KillAllEnemiesSignal.Origin.Debug);
    }

    public void LoseLevel()
    {
        StartStateLoseEffectSignal.Dispatch();
    }

    public void Add50Coins()
    {
        CurrencyManager.AddCurrency(CurrencyType.Coins, 50);
    }

    public void Add100Xp()
    {
        AddPlayerXpSignal.Dispatch(100);
    }

    public void DeleteSaves()
    {
        ResetPlayerProgressSignal.Dispatch();
    }

    #endregion Console actions
}
