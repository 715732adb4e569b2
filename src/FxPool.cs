/*
 * Builds one Unity object pool of effects for each value of PooledFxType and of ShootFxType, keyed
 * by that value and filled lazily from the prefab path the value gives. Items are made inactive
 * under the effects container, switched on and reset when taken, switched off when released, and
 * destroyed when the pool discards them. Init must run first, because both dictionaries are null
 * until it does.
 */
using System;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.Pool;
using Object = UnityEngine.Object;

public class FxPool
{
	private Dictionary<PooledFxType, IObjectPool<IFx>> defaultFxPools;

	private Dictionary<ShootFxType, IObjectPool<IFx>> shootFxPools;

	private bool collectionChecks;

	private int maxShootPoolSize;

	private int maxCommonFxPoolSize;

	private int defaultPoolSize;

	public Dictionary<PooledFxType, IObjectPool<IFx>> DefaultFxPools
	{
		get
		{
			return defaultFxPools;
		}
		private set
		{
			defaultFxPools = value;
		}
	}

	public Dictionary<ShootFxType, IObjectPool<IFx>> ShootFxPools
	{
		get
		{
			return shootFxPools;
		}
		private set
		{
			shootFxPools = value;
		}
	}

	[Inject]
	public PrefabsManager PrefabsManager { get; set; }

	[Inject]
	public CommonOptions CommonOptions { get; set; }

	[Inject]
	public HapticManager HapticManager { get; set; }

	public void Init()
	{
		DefaultFxPools = new Dictionary<PooledFxType, IObjectPool<IFx>>();
		ShootFxPools = new Dictionary<ShootFxType, IObjectPool<IFx>>();
		// These are set before the loops because CreatePool reads them when it builds each pool.
		collectionChecks = true;
		maxShootPoolSize = 3;
		maxCommonFxPoolSize = 3;
		// The default capacity only sizes the pool's internal store, so no effect exists until its
		// first Get.
		defaultPoolSize = 1;

		foreach (PooledFxType type in Enum.GetValues(typeof(PooledFxType)))
			DefaultFxPools.Add(type, CreatePool(type.GetPath(), maxCommonFxPoolSize));

		foreach (ShootFxType type in Enum.GetValues(typeof(ShootFxType)))
			ShootFxPools.Add(type, CreatePool(type.GetPath(), maxShootPoolSize));
	}

	/// <summary>
	/// A new instance of an effect prefab under the effects container; the caller places it.
	/// </summary>
	public GameObject Instantiate(Prefabs prefab)
	{
		return Object.Instantiate(PrefabsManager.LoadPrefab(prefab), CommonOptions.FxPoolContainer);
	}

	/// <summary>
	/// The haptic of an enemy reaching the camp: heavier for vehicles, medium for the strongest
	/// foot enemies, light for the rest.
	/// </summary>
	public void SpawnVibration(EnemyType enemyType)
	{
		switch (enemyType)
		{
			case EnemyType.EnemiesCar_Lvl_1:
			case EnemyType.Heli:
			case EnemyType.Plane:
				HapticManager.Vibrate(HapticTypes.HeavyImpact);
				break;
			case EnemyType.Lvl_4:
			case EnemyType.Lvl_5:
				HapticManager.Vibrate(HapticTypes.MediumImpact);
				break;
			default:
				HapticManager.Vibrate(HapticTypes.LightImpact);
				break;
		}
	}

	private IObjectPool<IFx> CreatePool(string prefabPath, int maxSize)
	{
		// Each pool's factory captures its own path. maxSize caps how many released items stay
		// idle: with a cap of 3, a fourth release destroys its item, yet any number can be out at
		// once.
		return new ObjectPool<IFx>(() => CreatePooledItem(prefabPath), OnTakeFromPool, OnReturnedToPool,
			OnDestroyPoolObject, collectionChecks, defaultPoolSize, maxSize);
	}

	private IFx CreatePooledItem(string prefabPath)
	{
		var fx = Object.Instantiate(PrefabsManager.LoadPrefab(prefabPath), CommonOptions.FxPoolContainer);
		// The item starts inactive so it stays hidden until OnTakeFromPool turns it on.
		fx.SetActive(false);
		return fx.GetComponent<IFx>();
	}

	/// <summary>
	/// Leftover particles of the last use are cleared before the effect is handed out again.
	/// </summary>
	private void OnTakeFromPool(IFx fx)
	{
		((Component)fx).gameObject.SetActive(true);
		fx.Reset();
	}

	private void OnReturnedToPool(IFx fx)
	{
		((Component)fx).gameObject.SetActive(false);
	}

	private void OnDestroyPoolObject(IFx fx)
	{
		Object.Destroy(((Component)fx).gameObject);
	}
}
