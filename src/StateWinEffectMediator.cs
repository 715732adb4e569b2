/*
 * Connects the win signal to its view. On registration it caches the view's animator hashes and
 * subscribes, on removal it unsubscribes, and each dispatched enemy state is passed to the view's
 * StartWinEffect.
 */
using DG.Tweening;
using RenteVio.HomaBelly;
using UnityEngine;
using Random = UnityEngine.Random;

public class StateWinEffectMediator : BaseMediator
{
    #region Injections

    [Inject]
    public StateWinEffectView EffectView { get; set; }
    [Inject]
    public IGameModel GameModel { get; set; }
    [Inject]
    public StartStateWinEffectSignal StartWinEffectSignal { get; set; }

    #endregion

    #region Private Functions

    public override void OnRegister()
    {
        base.OnRegister();
        // Runs before the listener is added, so no win effect can fire with unset hashes.
        EffectView.Init();
        StartWinEffectSignal.AddListener(StartWinEffect);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        if (StartWinEffectSignal != null) StartWinEffectSignal.RemoveListener(StartWinEffect);
    }

    private void StartWinEffect(IEnemyState state)
    {
        EffectView.StartWinEffect(state);
    }

    #endregion
}
