using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Pool;

/// <summary>
/// Single pool of coin GameObjects; Init must run after injection, since creating items uses
/// PrefabsManager.
/// </summary>
public class CoinsPool
{
    public IObjectPool<GameObject> Pool { get => pool; private set => pool = value; }
    [Inject]
    public PrefabsManager PrefabsManager { get => prefabsManager; set => prefabsManager = value; }
    [Inject]
    public CommonOptions CommonOptions { get => commonOptions; set => commonOptions = value; }

    private IObjectPool<GameObject> pool;
    private PrefabsManager prefabsManager;
    private CommonOptions commonOptions;
    private bool collectionChecks;
    private int maxPoolSize;
    private int defaultPoolSize;

    public void Init()
    {
        collectionChecks = true;
        maxPoolSize = 10000;
        defaultPoolSize = 1000;
        // With collection checks on, releasing a coin that is already in the pool throws instead
        // of storing it twice; releases past 10000 pooled items destroy the coin.
        pool = new ObjectPool<GameObject>(CreatePooledItem, OnTakeFromPool, OnReturnedToPool, OnDestroyPoolObject, collectionChecks, defaultPoolSize, maxPoolSize);
    }

    private GameObject CreatePooledItem()
    {
        return prefabsManager.CreateCoin();
    }

    private void OnReturnedToPool(GameObject coin)
    {
        coin.SetActive(false);
    }

    private void OnTakeFromPool(GameObject coin)
    {
        coin.SetActive(true);
    }

    private void OnDestroyPoolObject(GameObject coin)
    {
        Object.Destroy(coin);
    }
}
