/*
 * Connects the game model to an off-screen enemy indicator. Registration gives the model the
 * view's retarget method, creates the indicator and listens for enemy deaths. Each fixed step
 * sends the current enemy's transform through that delegate. When the tracked enemy dies, the
 * model's current enemy and the indicator target are both cleared.
 */
using UnityEngine;

public class EnemyIndicatorMediator: BaseMediator
{
    #region References

    [Inject]
    public EnemyIndicatorView IndicatorView { get; set; }

    [Inject]
    public IGameModel GameModel { get; set; }

    [Inject]
    public EnemyDeadSignal EnemyDeadSignal { get; set; }
    #endregion

    public override void OnRegister()
    {
        GameModel.UpdateIndicator = IndicatorView.UpdateIndicatorTarget;

        IndicatorView.CreateIndicator();
        EnemyDeadSignal.AddListener(ProcessEnemyDead);
    }

    public override void OnRemove()
    {
        GameModel.UpdateIndicator = null;
        EnemyDeadSignal.RemoveListener(ProcessEnemyDead);
    }

    /// <summary>
    /// Once the enemy pointed at is dead, the indicator hides until the next one sets off.
    /// </summary>
    private void ProcessEnemyDead(IEnemy enemy)
    {
        // Deaths of other enemies are ignored, so the indicator stays on its current target.
        if (!ReferenceEquals(enemy, GameModel.CurrentEnemy)) return;

        GameModel.CurrentEnemy = null;
        IndicatorView.UpdateIndicatorTarget(null);
    }

    private IEnemy currentEnemy;

    private void FixedUpdate()
    {
        // Returns until injection has set the model.
        if (GameModel == null) return;

        if (GameModel.CurrentEnemy == null) return;

        GameModel.UpdateIndicator(GameModel.CurrentEnemy.gameObject.transform);
    }
}
