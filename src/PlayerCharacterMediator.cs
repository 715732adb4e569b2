using UnityEngine;

/// <summary>
/// Starts the hero and keeps its EnemiesInAttackRange in step with its trigger: a living enemy that
/// comes in range is added and turns to chase the hero, one that leaves is dropped.
/// </summary>
public class PlayerCharacterMediator : BaseMediator, ITriggerEventsListener
{
    [Inject]
    public PlayerCharacterView PlayerView { get; set; }

    [Inject]
    public RespawnPlayerSignal RespawnPlayerSignal { get; set; }

    [Inject]
    public PlayerStatsUpdatedSignal PlayerStatsUpdatedSignal { get; set; }

    public override void OnRegister()
    {
        PlayerView.Init(this);

        RespawnPlayerSignal.AddListener(PlayerView.Respawn);
        PlayerStatsUpdatedSignal.AddListener(PlayerView.UpdateStats);
    }

    public override void OnRemove()
    {
        RespawnPlayerSignal.RemoveListener(PlayerView.Respawn);
        PlayerStatsUpdatedSignal.RemoveListener(PlayerView.UpdateStats);
    }

    public void OnTriggerEnterSent(Collider collider)
    {
        IEnemy enemy = collider.GetComponent<IEnemy>();

        if (enemy == null || enemy.IsDead || PlayerView.EnemiesInAttackRange.Contains(enemy))
            return;

        PlayerView.EnemiesInAttackRange.Add(enemy);
        enemy.StartFollowPlayer(PlayerView.transform);
    }

    public void OnTriggerStaySent(Collider collider)
    {
    }

    public void OnTriggerExitSent(Collider collider)
    {
        IEnemy enemy = collider.GetComponent<IEnemy>();

        if (enemy != null)
            PlayerView.EnemiesInAttackRange.Remove(enemy);
    }
}
