using UnityEngine;

/// <summary>
/// The hero's weapon model: where its bullets leave from, and the stats it fires with.
/// </summary>
public class BaseWeapon : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Transform startPoint;

    private float damage;
    private float speed;
    private float recovery;

    public Transform StartPoint => startPoint;

    /// <summary>
    /// Copies one stat, chosen by its StatsTypeEnum id, from the weapon info; an id outside the
    /// enum changes nothing.
    /// </summary>
    public void SetDataByStatTypeId(int statTypeId, WeaponInfo info)
    {
        switch ((StatsTypeEnum)statTypeId)
        {
            case StatsTypeEnum.Damage:
                damage = info.damage;
                break;
            case StatsTypeEnum.Speed:
                speed = info.speed;
                break;
            case StatsTypeEnum.Recovery:
                recovery = info.recovery;
                break;
        }
    }
}
