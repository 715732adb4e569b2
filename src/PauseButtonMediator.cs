using strange.extensions.mediation.impl;

/// <summary>
/// Passes pause clicks on as ShowPausePopupSignal; the view's Init runs first in OnRegister.
/// </summary>
public class PauseButtonMediator : BaseMediator
{
    [Inject]
    public PauseButtonView ButtonView { get; set; }

    [Inject]
    public ShowPausePopupSignal ShowPausePopupSignal { get; set; }

    public override void OnRegister()
    {
        ButtonView.Init();
        ButtonView.OnClickSignal.AddListener(ProcessClick);
    }

    public override void OnRemove()
    {
        ButtonView.OnClickSignal.RemoveListener(ProcessClick);
    }

    private void ProcessClick()
    {
        ShowPausePopupSignal.Dispatch();
    }

}
