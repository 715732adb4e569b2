/*
 * Declares the shared game model: session flags, the live lists of attacking enemies, barracks and
 * tower points, player data and progress, boosts and settings, drag tuning, and radius queries
 * over enemies. The usings supply Action, the generic collections, DOTween's Ease for
 * DragAcceleration, and Unity types. The list properties have no setters, so callers can change
 * what the lists hold but cannot swap in other lists.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public interface IGameModel
{
    /// <summary>
    /// Going, win and lose are separate setters, so callers must keep them consistent.
    /// </summary>
    bool IsGameGoing         { get; set; }
    bool IsLevelLose         { get; set; }
    bool IsLevelWin          { get; set; }

    IPlayerCamp              PlayerCamp         { get; set; }
    List<IEnemy>             AttackingEnemies   { get; }
    List<IEnemyBarrack>      EnemySpawningBarracks { get; }
    List<ITowerPoint>        TowerPoints        { get; }

    PlayerStatsData          PlayerData         { get; }
    List<WeaponInfo>         WeaponsInfo        { get; }
    PlayerLevelInfo          CurrentPlayerStatsInfo { get; }
    LevelInfo                CurrentLevel       { get; }
    int                      HighestStageReached { get; }
    bool                     CurrentStateHasSavedData { get; }

    int                      Level              { get; }
    string                   SelectedHero       { get; }
    string                   SelectedMap        { get; }
    bool                     IsCoinsBoosted     { get; set; }
    bool                     IsXpBoosted        { get; set; }
    bool                     IsAdvancedMode     { get; set; }

    int                      Lives              { get; set; }
    bool                     IsPowerMeterAvailable { get; set; }
    bool                     IsAltGenerableRestricted { get; set; }
    bool                     AlternativeGenerablesList { get; set; }
    bool                     HaveRatedGame      { get; set; }
    /// <summary>
    /// CampStats nests three string-keyed dictionaries ending in a float, so a lookup needs three
    /// keys, as in CampStats[a][b][c]. Indexing a missing key at any level throws
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<string, Dictionary<string, Dictionary<string, float>>> CampStats { get; set; }

    float                    DragDistance       { get; }
    float                    DragDistanceDuration { get; }
    Ease                     DragAcceleration   { get; }

    BaseEnemyView            CurrentEnemy       { get; set; }
    /// <summary>
    /// UpdateIndicator is a settable delegate, and invoking it while it is null throws
    /// NullReferenceException, so callers check it or use ?.Invoke.
    /// </summary>
    Action<Transform>        UpdateIndicator    { get; set; }

    void SetHighestStage(int stage, bool save);
    void SetCurrentStatsForHighestStage();
    void SetDefaultXp();
    void AddBotsKilled();
    void CaptureCastleNode();
    List<IEnemy> GetTargetsListInRadius(UnitsCamp camp, float radius, Vector3 position);
    List<IEnemy> GetDeadTargetsListInRadius(UnitsCamp camp, float radius, Vector3 position);
}
