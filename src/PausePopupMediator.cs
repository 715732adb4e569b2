/*
 * Connects the pause popup to ShowPausePopupSignal. On register it initialises the view once and
 * subscribes Show, and on remove it unsubscribes.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class PausePopupMediator : BaseMediator
{
    [Inject] public PausePopupView PopupView { get; set; }

    [Inject] public ShowPausePopupSignal ShowPausePopupSignal { get; set; }

    public override void OnRegister()
    {
        PopupView.Init();
        ShowPausePopupSignal.AddListener(Show);
       
    }

    public override void OnRemove()
    {
        ShowPausePopupSignal.RemoveListener(Show);
    }

    private void Show()
    {
        PopupView.Show();
    }
}
