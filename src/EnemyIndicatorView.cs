/*
 * Forwards indicator creation and retargeting to an OffScreenIndicator held in a serialized field
 * that is set in the inspector.
 */
using UnityEngine;
using Greyman;

public class EnemyIndicatorView: BaseView
{
    #region References

    [Header("References")]
    [SerializeField]
    private OffScreenIndicator indicator;
    #endregion

    public void CreateIndicator()
    {
        indicator.CreateObject();
    }

    public void UpdateIndicatorTarget(Transform target)
    {
        indicator.UpdateAsset(target);
    }
}
