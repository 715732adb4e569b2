using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameModel : IGameModel
{
    [Inject]
    public DataManager DataManager { get; set; }

    [Inject]
    public PlayerOptions PlayerOptions { get; set; }

    [Inject]
    public CommonOptions CommonOptions { get; set; }

    /// <summary>
    /// These flags are independent, so each caller decides how they combine.
    /// </summary>
    public bool IsGameGoing
    {
        get;
        set;
    }

    public bool IsLevelLose
    {
        get;
        set;
    }

    public bool IsLevelWin
    {
        get;
        set;
    }

    public IPlayerCamp PlayerCamp
    {
        get;
        set;
    }
    
    /// <summary>
    /// The setter is private, so outside code can change the list's contents but never replace the
    /// list.
    /// </summary>
    public List<IEnemy> AttackingEnemies
    {
        get;
        private set;
    } = new List<IEnemy>();
    
    /// <summary>
    /// Get-only, so the list reference can be assigned only during construction.
    /// </summary>
    public List<ITowerPoint> TowerPoints
    {
        get;
    } = new List<ITowerPoint>();

    public List<IEnemyBarrack> EnemySpawningBarracks
    {
        get;
        set;
    }

    public PlayerStatsData PlayerData { get; } = new PlayerStatsData();

    public List<WeaponInfo> WeaponsInfo => PlayerOptions.Weapons;

    /// <summary>
    /// The stats the hero plays with: those of the highest stage reached, once
    /// SetCurrentStatsForHighestStage has applied it.
    /// </summary>
    public PlayerLevelInfo CurrentPlayerStatsInfo { get; private set; }

    public LevelInfo CurrentLevel { get; } = new LevelInfo();

    /// <summary>
    /// The player's upgrade stage, saved with the progress.
    /// </summary>
    public int HighestStageReached => DataManager.SaveInfo.PlayerUpgradingStage;

    /// <summary>
    /// True when the stage being played was left with some of its waves done.
    /// </summary>
    public bool CurrentStateHasSavedData
    {
        get
        {
            string stateKey = DataManager.CurrentEnemyStateKey.Value;
            var stateInfo = DataManager.StateInfos.Value.Find(value => value.Id == stateKey);
            return stateInfo != null && stateInfo.DoneWavesCount > 0;
        }
    }

    /// <summary>
    /// Number of the stage being played, as StatesManager keeps it in PlayerData.
    /// </summary>
    public int Level => global::PlayerData.CurrentLevel;

    /// <summary>
    /// The hero's weapon: the one last selected, or the first weapon before any selection.
    /// </summary>
    public string SelectedHero => string.IsNullOrEmpty(DataManager.SaveInfo.SelectedWeaponId)
        ? WeaponsInfo[0].Id
        : DataManager.SaveInfo.SelectedWeaponId;

    /// <summary>
    /// The id of the stage being played.
    /// </summary>
    public string SelectedMap => DataManager.CurrentEnemyStateKey.Value;

    public bool IsCoinsBoosted { get; set; }
    public bool IsXpBoosted { get; set; }
    public bool IsAdvancedMode { get; set; }

    public int Lives { get; set; }
    public bool IsPowerMeterAvailable { get; set; }
    public bool IsAltGenerableRestricted { get; set; }
    public bool AlternativeGenerablesList { get; set; }
    public bool HaveRatedGame { get; set; }
    public Dictionary<string, Dictionary<string, Dictionary<string, float>>> CampStats { get; set; } =
        new Dictionary<string, Dictionary<string, Dictionary<string, float>>>();

    public float DragDistance => CommonOptions.DragDistance;
    public float DragDistanceDuration => CommonOptions.DragDistanceDuration;
    public Ease DragAcceleration => CommonOptions.DragAcceleration;

    /// <summary>
    /// The enemy the off-screen indicator points at; null while none is tracked.
    /// </summary>
    public BaseEnemyView CurrentEnemy { get; set; }

    /// <summary>
    /// Set by the indicator's mediator while it is registered.
    /// </summary>
    public Action<Transform> UpdateIndicator { get; set; }

    /// <summary>
    /// Enemies killed since the game started.
    /// </summary>
    public int BotsKilled { get; private set; }

    [PostConstruct]
    public void Init()
    {
        ServiceLocator.Instance.GameModel = this;
        SetCurrentStatsForHighestStage();
    }

    public void SetHighestStage(int stage, bool save)
    {
        DataManager.SaveInfo.PlayerUpgradingStage = stage;

        if (save)
            DataManager.SaveData();
    }

    /// <summary>
    /// Gives the hero the stats of the highest stage reached; past the last stage, the last one's.
    /// </summary>
    public void SetCurrentStatsForHighestStage()
    {
        var levels = PlayerOptions.PlayerLevelInfos;
        CurrentPlayerStatsInfo = levels[Math.Clamp(HighestStageReached, 0, levels.Count - 1)];
    }

    public void SetDefaultXp()
    {
        DataManager.SaveInfo.PlayerXp = 0f;
    }

    public void AddBotsKilled()
    {
        BotsKilled++;
    }

    /// <summary>
    /// The stage's castle is taken when its boss dies, which wins the stage.
    /// </summary>
    public void CaptureCastleNode()
    {
        IsLevelWin = true;
    }

    /// <summary>
    /// Living units of the camp within radius of position.
    /// </summary>
    public List<IEnemy> GetTargetsListInRadius(UnitsCamp camp, float radius, Vector3 position)
    {
        return FindTargets(camp, radius, position, false);
    }

    /// <summary>
    /// Dead units of the camp within radius of position, e.g. to push their bodies.
    /// </summary>
    public List<IEnemy> GetDeadTargetsListInRadius(UnitsCamp camp, float radius, Vector3 position)
    {
        return FindTargets(camp, radius, position, true);
    }

    private static List<IEnemy> FindTargets(UnitsCamp camp, float radius, Vector3 position, bool dead)
    {
        var targets = new List<IEnemy>();
        foreach (var enemy in UnityEngine.Object.FindObjectsOfType<BaseEnemyView>())
        {
            if (enemy.Camp == camp && enemy.IsDead == dead &&
                Vector3.Distance(enemy.Transform.position, position) <= radius)
                targets.Add(enemy);
        }

        return targets;
    }
}
