/*
 * Holds only public fields and no logic. Unity serializes them, and the Header attributes just
 * group them in the Inspector, so renaming a field drops values already set in scenes or prefabs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-edited enemy settings. IEnemy.InitFromFakeEnemy reads an instance of this.
/// </summary>
public class FakeEnemy : MonoBehaviour
{
    [Header("Main Options")]
    public EnemyType Type;
    public bool      OverrideValues;

    [Header("References")]
    public Animator Animator;
    public Renderer MeshRenderer;

    [Header("Options")]
    public float HitPoints;
    public float XpPoints;
    public float DamageAmount;
    public float DamageHitRadius;
    public int   RewardAmount;

    [Header("Player Attack Options")]
    public float   AttackDistance;
    public float   PlayerAttackDamage;
    public Vector2 MinMaxMovingSpeed;
    public float   UnfollowDistance;
}
