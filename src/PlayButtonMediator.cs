using strange.extensions.mediation.impl;

/// <summary>
/// Passes play clicks on as ProcessLevelStartSignal; the view's Init runs first in OnRegister.
/// </summary>
public class PlayButtonMediator : BaseMediator
{
    [Inject]
    public PlayButtonView ButtonView { get; set; }

    [Inject]
    public ProcessLevelStartSignal ProcessLevelStartSignal { get; set; }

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
        ProcessLevelStartSignal.Dispatch();
    }

}
