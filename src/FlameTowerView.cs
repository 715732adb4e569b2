/*
 * Turns the tower into a cone weapon that does not dispatch a bullet. Each shot damages every
 * living in-range enemy within damageRangeAngles of the gun's forward direction and sets it
 * burning.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlameTowerView : BaseTowerView
{
    [Header("Flame Options")]
    [SerializeField]
    private float burningDuration;
    [SerializeField]
    private float flameDamage;
    [SerializeField]
    private float damageRangeAngles;
    [Space]
    [SerializeField]
    private ParticleSystem fireParticle;

    private List<IEnemy> damagedEnemies;

    protected override void ProcessShoot()
    {
        // Uses the same spacing rule as the base ProcessShoot, requiring more than
        // shootDelayPerShoot plus reloadTime between shots.
        if (Time.time - this.lastShootTime > (this.PlayerOptions.shootDelayPerShoot + this.reloadTime))
        {
            this.lastShootTime = Time.time;

            this.CalculateDamagedEnemies();
            this.animator.SetTrigger(this.shootFx.ToString());
            this.PrefabsManager.InstantiatePrefab(this.shootFx);
            foreach (IEnemy enemy in damagedEnemies)
            {
                enemy.ApplyDamage(this.PlayerOptions.damagePerShoot, this.transform, DamageSourceType.Tower);
                // An existing burn keeps its remaining duration, but the burn rate is rewritten on
                // each hit: flameDamage 30 over burningDuration 3 gives 10.
                if (enemy.BurningDuration == 0f)
                    enemy.BurningDuration = this.burningDuration;
                
                enemy.BurningTakeDamage = (this.flameDamage / this.burningDuration);
            }
        }
    }

    private void CalculateDamagedEnemies()
    {
        if (this.damagedEnemies == null)
            this.damagedEnemies = new List<IEnemy>();
        // The list is reused across shots and cleared first, so enemies from the last shot are not
        // hit again.
        this.damagedEnemies.Clear();

        foreach (IEnemy enemy in this.EnemiesInAttackRange)
        {
            Vector3 targetDirection = enemy.Transform.position - this.firePoint.position;
            float angle = Vector3.Angle(gunTransform.forward, targetDirection);

            if (angle < this.damageRangeAngles && enemy.IsDead == false)
                this.damagedEnemies.Add(enemy);
        }
    }

    public override float GetDPS()
    {
        // For example, damagePerShoot 5, burningDuration 3 and shootDelayPerShoot 0.5 give 5 * 6 =
        // 30.
        return this.PlayerOptions.damagePerShoot * (this.burningDuration / this.PlayerOptions.shootDelayPerShoot);
    }
}
