/*
 * Keeps one Unity ObjectPool of bullets for each BulletType value, so bullets are reused rather
 * than created and destroyed on every shot. Init must run after injection and before Pools is
 * read, since it builds every pool and each pool creates bullets through the injected
 * PrefabsManager. Taking a bullet activates its GameObject. Releasing one deactivates it and
 * restores the configured base scale. Bullets the pool discards instead of keeping are destroyed.
 */
using System.Collections.Generic;
using UnityEngine.Pool;
using static UnityEngine.Object;

public class BulletsPool
{
    public Dictionary<BulletType, IObjectPool<IBullet>> Pools { get => pools; private set => pools = value; }
    /// <summary>
    /// The container that bullets go back under when released.
    /// </summary>
    public UnityEngine.Transform Transform => commonOptions.BulletsContainer;
    [Inject]
    public PrefabsManager PrefabsManager { get => prefabsManager; set => prefabsManager = value; }
    [Inject]
    public CommonOptions CommonOptions { get => commonOptions; set => commonOptions = value; }

    private Dictionary<BulletType, IObjectPool<IBullet>> pools;
    private PrefabsManager prefabsManager;
    private CommonOptions commonOptions;
    private bool collectionChecks;
    private int maxPoolSize;
    private int defaultPoolSize;

    public void Init()
    {
        pools = new();
        collectionChecks = true;
        maxPoolSize = 10000;
        defaultPoolSize = 1000;
        foreach (BulletType type in System.Enum.GetValues(typeof(BulletType)))
        {
            // The lambda captures the foreach variable, which is new on each pass, so each pool
            // creates bullets of its own type. Collection checks are on, the starting capacity is
            // 1000, and at most 10000 released bullets are kept.
            pools.Add(type, new ObjectPool<IBullet>(() => { return CreatePooledItem(type); }, OnTakeFromPool, OnReturnedToPool, OnDestroyPoolObject, collectionChecks, defaultPoolSize, maxPoolSize));
        }
    }

    private IBullet CreatePooledItem(BulletType type)
    {
        var bullet = default(IBullet);
        switch (type)
        {
            case BulletType.Rocket:
                bullet = prefabsManager.CreateRocketBullet();
                break;
            // Every type other than Rocket gets a simple bullet.
            default:
                bullet = prefabsManager.CreateSimpleBullet();
                break;
        }

        return bullet;
    }

    private void OnReturnedToPool(IBullet bullet)
    {
        bullet.Transform.gameObject.SetActive(false);
        bullet.Transform.gameObject.transform.localScale = commonOptions.BulletBaseScale;
    }

    private void OnTakeFromPool(IBullet bullet)
    {
        bullet.Transform.gameObject.SetActive(true);
    }

    private void OnDestroyPoolObject(IBullet bullet)
    {
        Destroy(bullet.Transform.gameObject);
    }
}
