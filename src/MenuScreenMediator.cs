/*
 * StrangeIoC mediator for MenuScreenView, given the view and the level-start signal by injection,
 * with OnRegister and OnRemove as its lifecycle hooks.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;


public class MenuScreenMediator : BaseMediator
{
    [Inject]
    public MenuScreenView MenuScreenView { get; set; }

    [Inject]
    public ProcessLevelStartSignal ProcessLevelStartSignal { get; set; }


    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }

    void ProcessStartGame()
    {
    }
}
