/*
 * Contract for a projectile fired along a direction or at an IEnemy, with settable source and
 * custom damage.
 */
using UnityEngine;

public interface IBullet
{
	Transform Transform { get; }
	DamageSourceType SourceType { get; set; }
	DamageEffectType DamageEffect { get; }
	float EffectAmount { get; }
	float EffectDuration { get; }

	void ShootToDirection(Vector3 direction);
	/// <summary>
	/// Takes an IEnemy to aim at, unlike ShootToDirection, which only needs a vector.
	/// </summary>
	void ShootToTarget(IEnemy target);
	void SetCustomDamage(float damage);
	void Reset();
}
