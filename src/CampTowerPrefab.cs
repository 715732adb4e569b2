using System;
using UnityEngine;

/// <summary>
/// The prefabs a captured stage builds its new camp from.
/// </summary>
[Serializable]
public class CampTowerPrefab
{
    public GameObject camp;
}
