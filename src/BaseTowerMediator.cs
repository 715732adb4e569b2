/*
 * Connects a tower view to trigger and enemy-death events. On register it subscribes to the enemy
 * dead signal and hands itself to the view as the trigger listener. It then keeps the view's
 * EnemiesInAttackRange list in step as enemies enter, leave or die. Subclasses must override
 * BaseTowerView, because the base property returns null.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

public abstract class BaseTowerMediator : BaseMediator, ITriggerEventsListener
{
    [Inject]
    public EnemyDeadSignal EnemyDeadSignal { get => this._enemyDeadSignal; set => this._enemyDeadSignal = value; }

    private EnemyDeadSignal _enemyDeadSignal;

    private readonly BaseTowerView _baseTowerView;

    protected virtual BaseTowerView BaseTowerView => null;

    public override void OnRegister()
    {
        this._enemyDeadSignal.AddListener(new Action<IEnemy>(this.ProcessEnemyDead));
        this.BaseTowerView.Init(this);
    }

    public override void OnRemove()
    {
        this.BaseTowerView.OnRemove();
        this._enemyDeadSignal.RemoveListener(new Action<IEnemy>(this.ProcessEnemyDead));
    }

    public virtual void OnTriggerEnterSent(Collider collider)
    {
        IEnemy enemy = collider.GetComponent<IEnemy>();
        // Dead enemies and enemies already listed are skipped, so the list holds each living enemy
        // only once.
        if (enemy != null && !enemy.IsDead && !this.BaseTowerView.EnemiesInAttackRange.Contains(enemy))
        {
            this.BaseTowerView.EnemiesInAttackRange.Add(enemy);
        }
    }

    public virtual void OnTriggerExitSent(Collider collider)
    {
        IEnemy enemy = collider.GetComponent<IEnemy>();
        if (enemy != null)
        {
            this.BaseTowerView.EnemiesInAttackRange.Remove(enemy);
        }
    }

    public virtual void OnTriggerStaySent(Collider collider)
    {
    }

    /// <summary>
    /// Dropping the dead enemy here stops it from staying a target until it leaves the trigger.
    /// </summary>
    protected virtual void ProcessEnemyDead(IEnemy enemy)
    {
        this.BaseTowerView.EnemiesInAttackRange.Remove(enemy);
    }
}
