using System.Collections.Generic;
using UnityEngine;

public class PrefabsManager
{
    private Dictionary<string, GameObject> cachedPrefabs;

    public GameObject LoadPrefab(Prefabs prefabType)
    {
        string prefabPath = prefabType.GetPath();
        return LoadPrefab(prefabPath);
    }

    /// <summary>
    /// Resources.Load returns null when no GameObject exists at this path under a Resources folder.
    /// </summary>
    public GameObject LoadPrefab(string prefabPath)
    {
        return Resources.Load<GameObject>(prefabPath);
    }
}
