/*
 * Declares what every enemy exposes to the rest of the game: read-only status flags and
 * references, setup and reset calls, orders to attack or defend, and intake of damage, effects and
 * physics force. Only IsDead, BurningDuration and BurningTakeDamage have setters, so outside code
 * can mark an enemy dead or change its burning values without calling its methods.
 */
using System.Collections;
using UnityEngine;

public interface IEnemy
{
	bool       IsDead          { get; set; }
	bool       IsAttacking     { get; }
	bool       IsAttackingCamp { get; }
	bool       IsInited        { get; }
	bool       IsInvisible     { get; }
	Transform  Transform       { get; }
	/// <summary>
	/// A double, like IEnemyState.CampSplinePosition, so the two compare without conversion.
	/// </summary>
	double     SplinePosition  { get; }
	int        Id              { get; }
	EnemyID    EnemyId         { get; }
	int        IndexId         { get; }
	bool       ShouldRespawn   { get; }
	bool       Ready           { get; }
	bool       IsDestroyed     { get; }
	bool       IsApplyingForce { get; }
	UnitsCamp  Camp            { get; }
	Transform  LookAtPoint     { get; }
	Renderer   Mesh            { get; }
	float      BurningDuration { get; set; }
	float      BurningTakeDamage { get; set; }

	void SetAsAttacker();
	void AttackPlayer();
	void StartFollowPlayer(Transform playerTransform);
	void StartAttackCamp(Vector3 attackPoint, float splineOffsetX, float delay, bool withInvis);
	void StartProtectFlag(Vector3 defencePoint);
	void ApplyDamage(float amount, Transform damagePosition, DamageSourceType sourceType);
	/// <summary>
	/// amount and duration default to 0, so ApplyEffect(DamageEffectType.None) needs nothing else.
	/// </summary>
	void ApplyEffect(DamageEffectType type, float amount = 0, float duration = 0);
	void ProcessPlayerBaseReached();
	void InitFromFakeEnemy(FakeEnemy fakeEnemy);
	void Reset();
	void ResetEnemyAttributes();
	void PushBack();
	void ProcessPlayerAttack();
	/// <summary>
	/// ExecuteSpawn returns an IEnumerator, so calling it runs none of its body until the caller
	/// steps the result, as Unity's StartCoroutine does.
	/// </summary>
	IEnumerator ExecuteSpawn(Vector3 spawnPoint);
	void StartAttackPoint(Vector3 attackPoint, int level, int netId);
	void OnTriggerBulletHit(float damage, DamageSourceType sourceType, IEnemy target, Vector3 direction, DamageEffectType effect, float effectAmount, float effectDuration);
	/// <summary>
	/// specificDirection defaults to false, so callers may leave it out.
	/// </summary>
	void ApplyPhysicsForceBasedOnPosition(float force, UnitsCamp camp, Vector3 direction, float radius, bool specificDirection = false);
}
