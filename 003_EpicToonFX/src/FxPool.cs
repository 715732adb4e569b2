using System.Collections.Generic;
using UnityEngine.Pool;

/// <summary>
/// Keeps reusable effect instances, with one pool per effect type and separate pools for shooting
/// effects.
/// </summary>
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

	/// <summary>
	/// Init must run before any pool is used, because both dictionaries are null until then. Each
	/// pool keeps at most 3 instances and starts with capacity 1. With collection checks on,
	/// releasing an already pooled object throws.
	/// </summary>
	public void Init()
	{
		DefaultFxPools = new Dictionary<PooledFxType, IObjectPool<IFx>>();
		ShootFxPools = new Dictionary<ShootFxType, IObjectPool<IFx>>();
		collectionChecks = true;
		maxShootPoolSize = 3;
		maxCommonFxPoolSize = 3;
		defaultPoolSize = 1;
	}

	private void OnReturnedToPool(IFx fx)
	{
	}

	private void OnDestroyPoolObject(IFx fx)
	{
	}
}
