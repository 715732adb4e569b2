/*
 * Connects a bullet's request for a follow-up target to the game model. When the view signals, it
 * looks for a target in the camp opposing the bullet's source within the view's sequence radius,
 * passing along the bullet's earlier targets, and either re-aims the bullet or returns it to its
 * pool.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class BulletMediator : BaseMediator {
	[Inject]
	public BulletView BulletView {
		get;
		[param: Inject]
		set;
	}

	[Inject]
	public IGameModel GameModel {
		get;
		[param: Inject]
		set;
	}

	public override void OnRegister() {
		base.OnRegister();

		BulletView.OnFindNextTargetSignal.AddListener(FindNextTarget);
	}

	public override void OnRemove() {
		base.OnRemove();

		BulletView.OnFindNextTargetSignal.RemoveListener(FindNextTarget);
	}

	private void FindNextTarget() {
		UnitsCamp desiredCamp = BulletView.SourceType == DamageSourceType.Player
			? UnitsCamp.Enemy
			: UnitsCamp.Player;

		IEnemy nextTarget = GameModel.GetTargetsListInRadius(desiredCamp,
				BulletView.SequenceTargetsRadius,
				BulletView.transform.position)
			.GetRandomItemInList(BulletView.PreviousTargets);

		if (nextTarget != null) {
			BulletView.ShootToTarget(nextTarget);
		}
		else {
			BulletView.ReleaseToPool();
		}
	}
}
