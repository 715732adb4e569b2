using UnityEngine;

public static class ColliderExtensions
{
    /// <summary>
    /// True for the collider of a combat unit that can capture a camp (one with a reward part).
    /// </summary>
    public static bool IsCombatUnitCapturePoint(this Collider collider)
    {
        return collider.TryGetComponent(out RealUnitView unitView) && unitView.EndlessEncounterUnitView != null;
    }
}
