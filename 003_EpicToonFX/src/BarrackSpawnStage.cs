using UnityEngine;
using Events;
using Events.BangerEvents;
using Events.Boss;
using Signals;
using Towers;
using Series.Scripts;
using UI;
using UnityEngine.Rendering;
using UnityEngine.Serialization;
using Pathfinding;
using EpicToonFX;
using Boss;
using System;
using Enemy;
using Enemy.Defenders;

/// <summary>
/// One barracks wave entry: which enemy type, how many, and at what spawn rate. It is serializable
/// so it can be edited in the inspector.
/// </summary>
[System.Serializable]
public class BarrackSpawnStage
{
    public EnemyType Type;
    public int Count;
    public float SpawnRate;
    public bool IsFlagDefenders;
}
