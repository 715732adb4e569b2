/*
 * Moves a pooled projectile each frame, either toward a tracked enemy or straight along a
 * direction, and applies hit damage, optional splash damage, effects and haptics when it arrives.
 * Callers start it with ShootToDirection or ShootToTarget, which both record the launch point and
 * call Reset to activate it. In target mode it steers each frame and hits within damagingDistance;
 * in direction mode it probes ahead and switches to a target on contact. After a hit it can chain
 * to further enemies, tracked in PreviousTargets, and otherwise returns to the bullet pool, as it
 * also does after travelling lifeTimeDistance without a hit.
 */
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using Variables;
using Random = UnityEngine.Random;

public class BulletView : BaseView, IBullet {
	[SerializeField] [Header("References")]
	private ParticleSystem trailFx;

	[SerializeField] private TrailRenderer trailRenderer;

	[SerializeField] [Header("Options")]
	private BulletType type;

	[SerializeField]
	private float movingSpeed;

	[SerializeField]
	private float appliedDamage;

	[SerializeField]
	private float damagingDistance;

	[SerializeField] private Vector2 minMaxDamageForce;

	[SerializeField] private Vector2 minMaxDamageRadius;

	[SerializeField] [Space] private DamageEffectType damageEffect;

	[SerializeField] private float effectAmount;

	[SerializeField] private float effectDuration;

	[SerializeField] [Space] private float splashRadius;

	[SerializeField] [Space] private int targetsInSequence;

	[SerializeField] private float sequenceTargetsRadius;

	[SerializeField] [Space] private float lifeTimeDistance;

	/// <summary>
	/// Cached in Awake for the sphere overlaps, while the raycast branch builds its own enemy mask
	/// each frame.
	/// </summary>
	private int EnemyLayerMask;

	/// <summary>
	/// Reset on every ShootTo call, so range is measured per leg of a chain, not from the first
	/// shot.
	/// </summary>
	private Vector3 shootPosition;

	/// <summary>
	/// Written only through SetCustomDamage and passed unchanged to every hit; appliedDamage caps
	/// it only inside GetDPS.
	/// </summary>
	private float   currentDamage;

	/// <summary>
	/// Selects which side can be hit: player-sourced bullets damage non-player targets,
	/// enemy-sourced ones non-enemy targets.
	/// </summary>
	private DamageSourceType      sourceType;

	public Signal OnFindNextTargetSignal {
		get;
		set;
	} = new Signal();

	public bool IsDirectionMode {
		get;
		private set;
	}

	public IEnemy Target {
		get;
		private set;
	}

	public Transform Transform => transform;

	public DamageEffectType DamageEffect => damageEffect;

	public DamageSourceType SourceType {
		get => sourceType;
		set => sourceType = value;
	}

	public float EffectAmount => effectAmount;

	public float EffectDuration => effectDuration;

	public float SequenceTargetsRadius => sequenceTargetsRadius;

	/// <summary>
	/// Targets already hit in the current chain. It is created in Reset if missing and nulled on
	/// release, so a reused bullet starts with an empty list.
	/// </summary>
	public List<IEnemy> PreviousTargets {
		get;
		private set;
	}

	[Inject]
	public IGameModel GameModel {
		get;
		[param: Inject]
		set;
	}

	[Inject]
	public BulletsPool BulletsPool {
		get;
		[param: Inject]
		set;
	}

	[Inject]
	public FxPool FxPool {
		get;
		[param: Inject]
		set;
	}

	[Inject]
	public HapticManager HapticManager {
		get;
		[param: Inject]
		set;
	}

	[Inject]
	public CommonOptions CommonOptions {
		get;
		[param: Inject]
		set;
	}

	[Inject]
	public OnPlayerCampAttackedSignal OnPlayerCampAttackedSignal {
		get;
		[param: Inject]
		set;
	}

	[Inject]
	public SpawnDamageFxSignal SpawnDamageFxSignal {
		get;
		[param: Inject]
		set;
	}

	protected override void Awake() {
		base.Awake();

		EnemyLayerMask = LayerMask.GetMask(Layers.Enemy);
	}

	/// <summary>
	/// With Target cleared, ProcessTargetEnemyMoving stays idle; with IsDirectionMode set,
	/// ProcessDirectionMoving runs.
	/// </summary>
	public void ShootToDirection(Vector3 direction) {
		shootPosition = transform.position;
		transform.forward = direction;

		Target = null;

		IsDirectionMode = true;

		Reset();
	}

	public void ShootToTarget(IEnemy target) {
		shootPosition = transform.position;
		// Aim is set here and again each frame as the target moves. Translate moves along local
		// forward.
		transform.LookAt(target.LookAtPoint);

		Target = target;

		IsDirectionMode = false;

		Reset();
	}

	/// <summary>
	/// Has to be called before the hit, because every damage call reads currentDamage.
	/// </summary>
	public void SetCustomDamage(float damage) {
		currentDamage = damage;
	}

	/// <summary>
	/// An existing PreviousTargets list is kept, so chained ShootToTarget calls keep the hit
	/// history.
	/// </summary>
	public void Reset() {
		if (PreviousTargets == null) {
			PreviousTargets = new List<IEnemy>();
		}

		gameObject.SetActive(true);

		ClearTrail();
	}

	public void ReleaseToPool() {
		Transform.SetParent(BulletsPool.Transform);

		// Nulled before Reset so the next use starts with a new list. Reset re-activates, hence
		// the release, which deactivates, last.
		PreviousTargets = null;

		Reset();

		BulletsPool.Pools[type].Release(this);
	}

	/// <summary>
	/// Both run every frame, but each returns early unless the bullet is in its mode.
	/// </summary>
	private void Update() {
		ProcessTargetEnemyMoving();
		ProcessDirectionMoving();
	}

	private void ProcessTargetEnemyMoving() {
		if (Target == null) {
			return;
		}

		// A destroyed target hands control to the mediator, which re-aims or releases the bullet;
		// the bullet does not move on that frame.
		if (Target.IsDestroyed) {
			OnFindNextTargetSignal.Dispatch();
		}
		else {
			float distance = Vector3.Distance(transform.position, Target.LookAtPoint.position);
			transform.LookAt(Target.LookAtPoint);

			// Speed scales with the remaining gap, so the bullet slows as it closes in: at 10
			// units with speed 2 it moves 20 units per second, at 1 unit only 2.
			transform.Translate(distance * movingSpeed * Vector3.forward * Time.deltaTime);

			// The gap was measured before this frame's move, so the hit is decided on the pre-move
			// distance.
			if (distance <= damagingDistance) {
				ProcessTargetReached();
			}
			else {
				float travelledDistance = (transform.position - shootPosition).magnitude;

				if (travelledDistance >= lifeTimeDistance) {
					ReleaseToPool();
				}
			}
		}
	}

	private void ProcessDirectionMoving() {
		if (Target != null || !IsDirectionMode) {
			return;
		}

		transform.Translate(movingSpeed * Vector3.forward * Time.deltaTime);

		// Small hit ranges probe with a ray along forward, larger ones with a sphere around the
		// bullet.
		if (damagingDistance < 0.5f) {
			int layerMask = LayerMask.GetMask(Layers.Enemy);

			Ray ray = new Ray(transform.position, transform.forward);

			if (Physics.Raycast(ray, out var hitInfo, damagingDistance, layerMask)) {
				// Any enemy-layer collider without a LookAtTransform that holds an enemy ends the
				// bullet at once.
				if (hitInfo.collider.gameObject.TryGetComponent(out LookAtTransform units) && units.Enemy != null) {
					Target = units.Enemy;

					ProcessTargetReached();
				}
				else {
					ReleaseToPool();
				}
			}
			else {
				float travelledDistance = (transform.position - shootPosition).magnitude;

				if (travelledDistance >= lifeTimeDistance) {
					ReleaseToPool();
				}
			}
		}
		else {
			// Takes the nearest living enemy inside damagingDistance, measured to its look-at
			// point, as the hit target.
			Collider[] targetedColliders =
				Physics.OverlapSphere(transform.position, damagingDistance, EnemyLayerMask);

			float minDistance = Mathf.Infinity;
			IEnemy closestEnemy = null;

			for (int i = 0, length = targetedColliders.Length; i < length; i++) {
				if (targetedColliders[i].gameObject.TryGetComponent(out LookAtTransform units) &&
				    units.Enemy != null) {
					if (units.Enemy.IsDead) {
						continue;
					}

					float distance = Vector3.Distance(transform.position, units.Enemy.LookAtPoint.position);

					if (distance < minDistance) {
						minDistance = distance;

						closestEnemy = units.Enemy;
					}
				}
			}

			if (closestEnemy != null) {
				Target = closestEnemy;

				ProcessTargetReached();
			}
			else {
				float travelledDistance = (transform.position - shootPosition).magnitude;

				if (travelledDistance >= lifeTimeDistance) {
					ReleaseToPool();
				}
			}
		}
	}

	/// <summary>
	/// Combines the lower of current and configured damage, times the chain length, with speed and
	/// a time term. Example: damage 10, 3 targets, speed 20, damagingDistance 2, frame delta 0.02,
	/// reload 1 gives totalTime 10*0.02+1 = 1.2 and a result of 30*20/(1.2+2) = 187.5, which varies
	/// with the frame delta.
	/// </summary>
	public float GetDPS(float reloadTime) {
		float damageDps = Mathf.Min(currentDamage, appliedDamage) * targetsInSequence;

		float totalTime = ((movingSpeed / damagingDistance) * Time.deltaTime) + reloadTime;

		return (damageDps * movingSpeed) / (totalTime + damagingDistance);
	}

	/// <summary>
	/// Nothing happens when the target is on the bullet's own side. Direct damage comes before
	/// splash, so the splash pass can skip the target by Id.
	/// </summary>
	private void ProcessTargetReached() {
		if ((sourceType == DamageSourceType.Player && Target.Camp != UnitsCamp.Player)
		    || (sourceType == DamageSourceType.Enemy && Target.Camp != UnitsCamp.Enemy)) {
			if (splashRadius > 0) {
				ApplyBulletDamage();
				ApplySplashDamage();
				ClearTrail();
				// This may already re-aim or release the bullet before the camp signal below is
				// sent with currentDamage.
				CheckNextOrRelease();

				// Only splash bullets fired by enemies report an attack on the player camp.
				if (OnPlayerCampAttackedSignal != null && sourceType == DamageSourceType.Enemy) {
					OnPlayerCampAttackedSignal.Dispatch(currentDamage);
				}

				return;
			}

			ApplyBulletDamage();
			ClearTrail();
			CheckNextOrRelease();
		}
	}

	/// <summary>
	/// Runs the same side check and damage order as ProcessTargetReached.
	/// </summary>
	private void ProcessCampReached() {
		if ((sourceType == DamageSourceType.Player && Target.Camp != UnitsCamp.Player)
		    || (sourceType == DamageSourceType.Enemy && Target.Camp != UnitsCamp.Enemy)) {
			if (splashRadius > 0) {
				ApplyBulletDamage();
				ApplySplashDamage();
				ClearTrail();
				CheckNextOrRelease();

				if (OnPlayerCampAttackedSignal != null && sourceType == DamageSourceType.Enemy) {
					OnPlayerCampAttackedSignal.Dispatch(currentDamage);
				}

				return;
			}

			ApplyBulletDamage();
			ClearTrail();
			CheckNextOrRelease();
		}
	}

	private void ApplySplashDamage() {
		if (Target != null && Target.Camp != UnitsCamp.Invalid) {
			// The random factor is drawn once per hit: a splashRadius of 2 with a factor of 1.5
			// covers 3 units.
			float randomRadius = Random.Range(minMaxDamageRadius.x, minMaxDamageRadius.y);

			float damageRandomRadius = splashRadius * randomRadius;

			Collider[] targetedColliders =
				Physics.OverlapSphere(transform.position, damageRandomRadius, EnemyLayerMask);

			float randomForce = Random.Range(minMaxDamageForce.x, minMaxDamageForce.y);

			for (int i = 0, length = targetedColliders.Length; i < length; i++) {
				if (targetedColliders[i].gameObject.TryGetComponent(out LookAtTransform units) &&
				    units.Enemy != null) {
					IEnemy enemy = units.Enemy;

					// The direct target was already hit by ApplyBulletDamage, and enemies already
					// under force are left alone.
					if (Target.Id != enemy.Id) {
						if (enemy.IsApplyingForce) {
							continue;
						}

						float xForce = Random.Range(0, randomForce);
						float yForce = Random.Range(0, randomForce);
						float zForce = Random.Range(0, randomForce);

						// The push points away from the bullet with a length equal to the radius,
						// plus a separate random offset between 0 and randomForce on each axis.
						Vector3 direction = damageRandomRadius *
						                    (enemy.LookAtPoint.position - transform.position).normalized;

						direction.x += xForce;
						direction.y += yForce;
						direction.z += zForce;

						SpawnDamageFxModel spawnFxData = new SpawnDamageFxModel(PooledFxType.SplashExplosionFx,
							units.Enemy.LookAtPoint,
							units.Enemy.Transform,
							damageRandomRadius);

						SpawnDamageFxSignal.Dispatch(spawnFxData);

						enemy.OnTriggerBulletHit(currentDamage,
							SourceType,
							Target,
							direction,
							damageEffect,
							effectAmount,
							effectDuration);
					}
				}
			}

			// One rumble per splash, after the loop, however many enemies were caught.
			HapticManager.OnRumble(RumbleUtils.RumbleBulletImpact, 0.5f);
		}
	}

	private void ApplyBulletDamage() {
		if (Target != null && (Target.IsDestroyed == false && Target.IsDead == false)) {
			Vector3 backward = transform.forward * -1f;

			Vector3 targetToBullet = (Target.LookAtPoint.position - transform.position).normalized * -1f;

			// This is the target's look-at point moved one unit away from the bullet, along the
			// average of the bullet's backward direction and the target-to-bullet direction; it is
			// passed where the splash pass passes a push vector.
			Vector3 positionResult = (Target.LookAtPoint.position - (backward + targetToBullet).normalized);

			SpawnDamageFxModel spawnFxData = new SpawnDamageFxModel(PooledFxType.EnemyHitExplosionFx,
				Target.LookAtPoint,
				Target.Transform,
				0);

			SpawnDamageFxSignal.Dispatch(spawnFxData);

			Target.OnTriggerBulletHit(currentDamage,
				SourceType,
				Target,
				positionResult,
				damageEffect,
				EffectAmount,
				EffectDuration);

			HapticManager.OnRumble(RumbleUtils.RumbleBulletImpact, 0.5f);
		}
	}

	/// <summary>
	/// Scales the radius by splashRadius and pushes each dead target of the target's camp inside it
	/// away from the bullet with a fixed force of 300, spawning a damage effect on each.
	/// </summary>
	private void ApplyPhysicsForceToDeadEnemies(float damageRadius) {
		damageRadius *= splashRadius;

		List<IEnemy> targetsInRadius =
			GameModel.GetDeadTargetsListInRadius(Target.Camp, damageRadius, transform.position);

		if (targetsInRadius != null && targetsInRadius.Count > 0) {
			for (int i = 0; i < targetsInRadius.Count; i++) {
				IEnemy targetInRadius = targetsInRadius[i];

				Vector3 direction = (targetInRadius.LookAtPoint.transform.position - transform.position).normalized;

				targetInRadius.ApplyPhysicsForceBasedOnPosition(300,
					Target.Camp,
					direction,
					damageRadius,
					specificDirection: true);

				SpawnDamageFxModel spawnFxData = new SpawnDamageFxModel(PooledFxType.EnemyDamageFx,
					targetInRadius.LookAtPoint.transform,
					targetInRadius.Transform,
					damageRadius);

				SpawnDamageFxSignal.Dispatch(spawnFxData);
			}
		}
	}

	/// <summary>
	/// Chaining applies only when targetsInSequence exceeds 1. The current target is recorded
	/// first, so it counts toward the limit and is excluded from the search.
	/// </summary>
	private void CheckNextOrRelease() {
		Collider[] targets = Physics.OverlapSphere(transform.position, damagingDistance, EnemyLayerMask);

		if (PreviousTargets != null && targetsInSequence > 1) {
			int removed = 0;
			float minDistance = Mathf.Infinity;
			IEnemy minEnemy = null;

			PreviousTargets.Add(Target);

			for (int i = 0, length = targets.Length; i < length; i++) {
				// A candidate must be a living enemy not hit before; overlapped colliders of
				// earlier targets are counted in removed.
				if (targets[i].gameObject.TryGetComponent(out LookAtTransform units) &&
				    units.Enemy is { IsDead: false } && PreviousTargets.Contains(units.Enemy) == false) {
					float dist = Vector3.Distance(transform.position, targets[i].transform.position);

					if (dist < minDistance) {
						minDistance = dist;
						minEnemy = units.Enemy;
					}
				}
				else {
					if (units != null && PreviousTargets.Contains(units.Enemy)) {
						removed++;
					}
				}
			}

			// With targetsInSequence 3, the third recorded hit releases the bullet even if more
			// enemies are near.
			if (PreviousTargets.Count >= targetsInSequence) {
				ReleaseToPool();
			}
			else {
				if (minEnemy != null) {
					ShootToTarget(minEnemy);
				}
				else {
					// When no candidate is close but some overlapped collider is not an earlier
					// target, the mediator is asked to search within SequenceTargetsRadius.
					if (targets.Length - removed > 0) {
						OnFindNextTargetSignal.Dispatch();
					}
					else {
						ReleaseToPool();
					}
				}
			}
		}
		else {
			ReleaseToPool();
		}
	}

	/// <summary>
	/// Both trail components are optional. Clearing them keeps an old trail from streaking across a
	/// re-aim or a reuse from the pool.
	/// </summary>
	private void ClearTrail() {
		if (trailFx != null) {
			trailFx.Clear();
		}

		if (trailRenderer != null) {
			trailRenderer.Clear();
		}
	}
}
