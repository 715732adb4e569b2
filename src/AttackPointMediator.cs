/*
 * Connects an attack point's view to the rest of the game. Trigger enter and exit on the point
 * start and stop the view's fill. A completed fill dispatches the attack start signal and
 * deactivates the point, and the menu screen signal activates it again. OnRegister has to run
 * before any of this works, because it hands the mediator to the view as its trigger listener and
 * subscribes both signal handlers.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

public class AttackPointMediator : BaseMediator, ITriggerEventsListener
{
    [Inject]
    public AttackPointView PointView { get; set; }
    [Inject]
    public DataManager DataManager { get; set; }
    [Inject]
    public StatesManager StatesManager { get; set; }
    [Inject]
    public StartAttackSignal StartAttackSignal { get; set; }
    [Inject]
    public ShowMenuScreenSignal ShowMenuScreenSignal { get; set; }
    
    private AttackPointView pointView;
    private DataManager dataManager;
    private StatesManager statesManager;
    private StartAttackSignal startAttackSignal;
    
    public override void OnRegister()
    {
        // Passing this mediator to the view routes the trigger sender's callbacks into the three
        // OnTrigger methods below.
        PointView.Init(this);
            
        PointView.OnPointFillDone.AddListener(ProcessPointFillDone);
        ShowMenuScreenSignal.AddListener(ProcessMenuShow);
    }

    public void OnTriggerEnterSent(Collider collider)
    {
        // The collider is not checked, so anything entering the trigger starts the fill.
        PointView.ProcessFillingStart();
    }

    public void OnTriggerExitSent(Collider collider)
    {
        PointView.ProcessFillingStop();
    }

    public void OnTriggerStaySent(Collider collider)
    {
        
    }

    /// <summary>
    /// The captured point starts the attack and is gone.
    /// </summary>
    private void ProcessPointFillDone()
    {
        // The attack is dispatched before deactivation, so its listeners still see the point
        // active.
        StartAttackSignal.Dispatch();
        PointView.gameObject.SetActive(false);
    }

    /// <summary>
    /// Back in the menu, the point stands again for the next play of its stage.
    /// </summary>
    private void ProcessMenuShow()
    {
        PointView.gameObject.SetActive(true);
    }
}
