using UnityEngine;

/// <summary>
/// Sits on an enemy's collider on the Enemies layer, so a bullet's raycast or overlap finds the
/// enemy the collider belongs to.
/// </summary>
public class LookAtTransform : MonoBehaviour
{
    [SerializeField]
    private BaseEnemyView enemy;

    public IEnemy Enemy => enemy;
}
