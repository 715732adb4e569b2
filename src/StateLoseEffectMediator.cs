/*
 * Starts the lose-state effect on its view when StartStateLoseEffectSignal is dispatched. The
 * listener is attached on register and detached on remove.
 */
using strange.extensions.mediation.impl;

public class StateLoseEffectMediator : BaseMediator
{
    #region References

    [Inject] public StateLoseEffectView EffectView { get; set; }
    [Inject] public IGameModel GameModel { get; set; }
    [Inject] public StartStateLoseEffectSignal StartStateLoseEffectSignal { get; set; }

    #endregion

    #region Life Cycle

    public override void OnRegister()
    {
        // Clearing first leaves this mediator as the signal's only listener, dropping any listener
        // an earlier mediator left attached.
        StartStateLoseEffectSignal.RemoveAllListeners();
        StartStateLoseEffectSignal.AddListener(StartLoseEffect);
    }

    public override void OnRemove()
    {
        StartStateLoseEffectSignal.RemoveListener(StartLoseEffect);
    }

    #endregion

    #region Effect

    private void StartLoseEffect()
    {
        EffectView.StartLoseEffect();
    }

    #endregion
}
