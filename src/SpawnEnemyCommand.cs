/*
 * Spawns one enemy from the injected spawn model. A player-owned spawn whose NetId is already in
 * the player camp is dropped. Otherwise a ready pooled enemy is reused, or a new one is
 * instantiated into the pool. A coroutine then runs the enemy's spawn routine and afterwards sends
 * it toward the opposing camp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.impl;
using UnityEngine;

public class SpawnEnemyCommand : Command
{
    [Inject]
    public EnemyOptions EnemyOptions { get; set; }
    [Inject]
    public SpawnEnemyModel Data { get; set; }
    [Inject]
    public EnemiesPool EnemiesPool { get; set; }
    [Inject]
    public StatesManager StatesManager { get; set; }
    [Inject]
    public CoroutineExecutor CoroutineExecutor { get; set; }

    public override void Execute()
    {
        // The duplicate-id check only covers player-owned spawns; a bot-owned spawn with a
        // repeated NetId still goes ahead.
        if (Data.EnemyOwner == Owner.PLAYER)
        {
            IEnumerable<IEnemy> enemies = StatesManager.PlayerCamp.Enemies;
            IEnumerable<IEnemy> sameIdEnemies = enemies.Where(x => x.Id == Data.NetId);
            if (sameIdEnemies.Any())
            {
                return;
            }
        }
        
        
        // The first enemy in list order whose Ready flag is set is reused.
        IEnemy enemy = EnemiesPool.Enemies.FirstOrDefault(x => x.Ready);
        if (enemy != null)
        {
            CoroutineExecutor.StartCoroutine(StartEnemyAttackCamp(enemy, Data.AttackPoint));
            
            return;
        }
        
        // With no ready enemy, the pool grows by one: the prefab is placed at the origin under the
        // pool container, and its child IEnemy is added to the list before its coroutine starts.
        PoolEntity poolEntity = UnityEngine.Object.Instantiate(EnemyOptions.Prefab, Vector3.zero, Quaternion.identity, EnemiesPool.Container);
        EnemiesPool.Enemies.Add(poolEntity.GetComponentInChildren<IEnemy>());
        CoroutineExecutor.StartCoroutine(StartEnemyAttackCamp(poolEntity.GetComponentInChildren<IEnemy>(), Data.AttackPoint));
    }
    
    private IEnumerator StartEnemyAttackCamp(IEnemy enemy, Vector3 attackPoint)
    {
        // Enemies appear at the model's spawn position (a spider's brood where the spider died).
        // The attack starts only after the spawn coroutine has finished.
        yield return CoroutineExecutor.StartCoroutine(enemy.ExecuteSpawn(Data.SpawnPosition));
        // A player-owned enemy targets the bot camp's position, and an enemy with any other owner
        // targets the player camp's.
        enemy.StartAttackPoint(Data.EnemyOwner == Owner.PLAYER 
            ? StatesManager.BotCamp.Position 
            : StatesManager.PlayerCamp.Position, Data.Level, Data.NetId);
    }
}
