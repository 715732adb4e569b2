using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One enemy faction's look; a captured stage's parts take the colour of its first tower material.
/// </summary>
[Serializable]
public class EnemyFaction
{
    public List<Material> towerMaterials = new List<Material>();
}
