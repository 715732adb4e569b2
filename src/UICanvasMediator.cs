/*
 * Binds the canvas view to game-flow signals: level start and win switch its screens, and the menu
 * signal shows the menu again. Listeners are added on registration and removed with the same
 * methods on removal, so none fire into a removed view.
 */
using UnityEngine;

public class UICanvasMediator : BaseMediator
{
    [Inject]
    public UICanvasView UICanvasView {  get; set; }

    [Inject]
    public ProcessLevelStartSignal ProcessLevelStartSignal { get; set; }

    [Inject]
    public ProcessStateWinSignal ProcessLevelWinSignal { get; set; }

    [Inject]
    public ReviveBaseSignal ReviveBaseSignal { get; set; }

    [Inject]
    public ShowMenuScreenSignal ShowMenuScreenSignal { get; set; }

    /// <summary>
    /// Start, win and the menu's return are wired up, so ProcessLose and ReviveBaseSignal are never
    /// reached from this mediator.
    /// </summary>
    public override void OnRegister()
    {
        ProcessLevelStartSignal.AddListener(ProcessLevelStart);
        ProcessLevelWinSignal.AddListener(ProcessLevelWin);
        // The view's method is added directly as the listener; OnRemove removes that same method.
        ShowMenuScreenSignal.AddListener(UICanvasView.ProcessMenuShow);
    }

    public override void OnRemove()
    {
        ProcessLevelStartSignal.RemoveListener(ProcessLevelStart);
        ProcessLevelWinSignal.RemoveListener(ProcessLevelWin);
        ShowMenuScreenSignal.RemoveListener(UICanvasView.ProcessMenuShow);
    }

    private void ProcessLevelStart()
    {
        UICanvasView.ProcessLevelStart();
    }

    private void ProcessLevelWin()
    {
        UICanvasView.ProcessLevelWin();
    }

}
