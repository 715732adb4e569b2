using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Loads prefabs from Resources, at the paths that the prefab enums name in their [Description]
/// attributes, and creates the game's objects from them.
/// </summary>
public class PrefabsManager
{
    /// <summary>
    /// The look of the camp's enemies at one camp level.
    /// </summary>
    [Serializable]
    public class CampLevelDataSet
    {
        public Color EnemyColor;
    }

    [Inject]
    public CommonOptions CommonOptions { get; set; }

    [Inject]
    public DataManager DataManager { get; set; }

    /// <summary>
    /// The data set of the camp's level (the camp stages bought), or null when none is set; past
    /// the last one the last applies.
    /// </summary>
    public CampLevelDataSet CurrentCampLevelDataSet
    {
        get
        {
            var dataSets = CommonOptions.CampLevelDataSets;
            if (dataSets.Count == 0)
                return null;

            var campProgress = DataManager.PlayerCampDataObject.UpgradesCampProceedDataList
                .Find(value => value.StatType == CampUpgradeType.UPGRADE_CAMP_PROGRESS);
            return dataSets[Math.Clamp(campProgress.CampUpgradingItemsCount, 0, dataSets.Count - 1)];
        }
    }

    private Dictionary<string, GameObject> cachedPrefabs = new Dictionary<string, GameObject>();

    public GameObject LoadPrefab(Prefabs prefabType)
    {
        string prefabPath = prefabType.GetPath();
        return LoadPrefab(prefabPath);
    }

    /// <summary>
    /// Resources.Load returns null when no GameObject exists at this path under a Resources folder.
    /// A prefab found is kept, so later loads of the same path do not search again.
    /// </summary>
    public GameObject LoadPrefab(string prefabPath)
    {
        if (cachedPrefabs.TryGetValue(prefabPath, out var cachedPrefab) && cachedPrefab != null)
            return cachedPrefab;

        var prefab = Resources.Load<GameObject>(prefabPath);
        if (prefab != null)
            cachedPrefabs[prefabPath] = prefab;

        return prefab;
    }

    /// <summary>
    /// An instance of the prefab at the path under parent, or null when there is no such prefab.
    /// </summary>
    public GameObject InstantiatePrefab(string prefabPath, Transform parent)
    {
        var prefab = LoadPrefab(prefabPath);
        return prefab == null ? null : Object.Instantiate(prefab, parent);
    }

    public GameObject InstantiatePrefab(ShootFxType shootFxType)
    {
        return Object.Instantiate(LoadPrefab(shootFxType.GetPath()));
    }

    /// <summary>
    /// An object named name: an instance of the prefab at that path when there is one, else a new
    /// empty object; a component type T is taken from it, or added when it has none.
    /// </summary>
    public T Create<T>(string name) where T : Object
    {
        var prefab = LoadPrefab(name);
        GameObject created = prefab != null ? Object.Instantiate(prefab) : new GameObject(name);

        if (typeof(T) == typeof(GameObject))
            return created as T;

        var component = created.GetComponent<T>();
        return component != null ? component : (T)(Object)created.AddComponent(typeof(T));
    }

    /// <summary>
    /// An instance of the effect prefab at the path fxName, at position.
    /// </summary>
    public GameObject CreateFx(string fxName, Vector3 position)
    {
        return Object.Instantiate(LoadPrefab(fxName), position, Quaternion.identity);
    }

    /// <summary>
    /// The currency container kind whose key is the given one; null when none matches.
    /// </summary>
    public CurrencyContainerElement GetCurrencyContainerElement(string key)
    {
        return CommonOptions.CurrencyContainerElements.Find(element => element.Key == key);
    }

    /// <summary>
    /// A new coin under the coins pool container, inactive until the pool hands it out.
    /// </summary>
    public GameObject CreateCoin()
    {
        var coin = Object.Instantiate(LoadPrefab(Prefabs.CurrencyGold), CommonOptions.CoinsPoolContainer);
        coin.SetActive(false);
        return coin;
    }

    public IBullet CreateSimpleBullet()
    {
        return CreateBullet(BulletType.DefaultBullet);
    }

    public IBullet CreateRocketBullet()
    {
        return CreateBullet(BulletType.Rocket);
    }

    private IBullet CreateBullet(BulletType bulletType)
    {
        var bullet = Object.Instantiate(LoadPrefab(bulletType.GetPath()), CommonOptions.BulletsContainer);
        bullet.SetActive(false);
        return bullet.GetComponent<IBullet>();
    }
}
