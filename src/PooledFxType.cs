/*
 * Names the pooled effect kinds, numbered 0 to 5 implicitly. Each member's Description attribute
 * holds the path to its prefab under Prefabs/Fx.
 */
using System.ComponentModel;

public enum PooledFxType
{
	[Description ("Prefabs/Fx/EarnCoinFx")]
	EarnCoinFx,
	[Description ("Prefabs/Fx/EnemyDamageFx")]
	EnemyDamageFx,
	[Description ("Prefabs/Fx/EnemyBurnFx")]
	EnemyBurnFx,
	[Description ("Prefabs/Fx/EnemySlowingFx")]
	EnemySlowingFx,
	[Description ("Prefabs/Fx/SplashExplosionFx")]
	SplashExplosionFx,
	[Description ("Prefabs/Fx/EnemyHitExplosionFx")]
	EnemyHitExplosionFx,
}
