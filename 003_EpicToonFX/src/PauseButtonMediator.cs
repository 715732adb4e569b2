using strange.extensions.mediation.impl;

/// <summary>
/// Passes pause clicks on as ShowPausePopupSignal; the view's Init has to run before OnRegister.
/// </summary>
public class PauseButtonMediator : BaseMediator
{
    [Inject]
    public PauseButtonView ButtonView { get; set; }

    [Inject]
    public ShowPausePopupSignal ShowPausePopupSignal { get; set; }

    public override void OnRegister()
    {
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
