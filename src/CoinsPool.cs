using System.Collections;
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
    [Inject]
    public CoroutineExecutor CoroutineExecutor { get; set; }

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

    public GameObject GetObject()
    {
        return pool.Get();
    }

    public void ReturnToPool(GameObject coin)
    {
        pool.Release(coin);
    }

    /// <summary>
    /// A coin for a pull animation that ends by hiding the coin: once hidden, the coin goes back to
    /// the pool by itself. minMaxPullingDelay is the range of the pull's start delay, so the coin
    /// is not checked before the shortest delay has passed.
    /// </summary>
    public Transform GetCoin(Vector2 minMaxPullingDelay)
    {
        GameObject coin = pool.Get();
        CoroutineExecutor.StartCoroutine(ReturnWhenHidden(coin, minMaxPullingDelay.x));
        return coin.transform;
    }

    private IEnumerator ReturnWhenHidden(GameObject coin, float minDelay)
    {
        yield return new WaitForSeconds(minDelay);
        yield return new WaitWhile(() => coin != null && coin.activeSelf);

        if (coin != null)
            pool.Release(coin);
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
