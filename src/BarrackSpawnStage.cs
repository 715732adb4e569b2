/*
 * Serializable data for one spawn stage: enemy type, count, rate and flag-defender flag.
 */
using UnityEngine;
using UI;
using EpicToonFX;
using System;

[System.Serializable]
public class BarrackSpawnStage
{
    public EnemyType Type;
    public int Count;
    public float SpawnRate;
    public bool IsFlagDefenders;
}
