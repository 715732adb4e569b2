using UnityEngine;

public interface IEnemy
{
	bool       IsDead          { get; }
	bool       IsAttacking     { get; }
	bool       IsAttackingCamp { get; }
	bool       IsInited        { get; }
	bool       IsInvisible     { get; }
	Transform  Transform       { get; }
	/// <summary>
	/// A double, like IEnemyState.CampSplinePosition, so the two compare without conversion.
	/// </summary>
	double     SplinePosition  { get; }

	void SetAsAttacker();
	void AttackPlayer();
	void StartFollowPlayer(Transform playerTransform);
	void StartAttackCamp(Vector3 attackPoint, float splineOffsetX, float delay, bool withInvis);
	void StartProtectFlag(Vector3 defencePoint);
	void ApplyDamage(float amount, Transform position, DamageSourceType sourceType);
	/// <summary>
	/// amount and duration default to 0, so ApplyEffect(DamageEffectType.None) needs nothing else.
	/// </summary>
	void ApplyEffect(DamageEffectType type, float amount = 0, float duration = 0);
	void ProcessPlayerBaseReached();
	void InitFromFakeEnemy(FakeEnemy fakeEnemy);
	void Reset();
}
