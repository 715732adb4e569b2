/*
 * Reacts to an enemy being hit. It tints the cast debug marker red or white by the Physic option.
 * For physical enemies, a downward ray against the enemy layer decides whether knockback applies.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class DefenceEnemyAttackedCommand : Command
{
	[Inject]
	public IEnemy AttackedEnemy { get; set; }

	[Inject]
	public CommonOptions CommonOptions { get; set; }

	[Inject]
	public EnemyOptions EnemyOptions { get; set; }

	public override void Execute()
	{
		bool physic = this.EnemyOptions.EnemyProperties.Physic;
		this.CommonOptions.CastDebug.color = ((!physic) ? UnityEngine.Color.white : UnityEngine.Color.red);
		if (!physic)
		{
			return;
		}
		UnityEngine.Vector3 position = this.AttackedEnemy.Mesh.transform.position;
		// Raising the start by half the marker's height lets the 10-unit downward ray begin above
		// the enemy.
		position.y += this.CommonOptions.CastDebug.transform.localScale.y / 2f;
		UnityEngine.Vector3 down = new UnityEngine.Vector3(0f, -1f, 0f);
		float maxDistance = 10f;
		if (!UnityEngine.Physics.Raycast(position, down, maxDistance, this.EnemyLayerMask))
		{
			return;
		}
		if (this.EnemyOptions.EnemyProperties.Knockback)
		{
			this.AttackedEnemy.PushBack();
		}
	}

	private const int EnemyLayer = 8;

	/// <summary>
	/// 256 equals 1 shifted left by 8, the mask for layer 8.
	/// </summary>
	private int EnemyLayerMask = 256;
}
