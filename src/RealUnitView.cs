using UnityEngine;

/// <summary>
/// A combat unit on the field; a unit that can capture a camp has its reward part set.
/// </summary>
public class RealUnitView : BaseView
{
    [Header("References")]
    [SerializeField] private EndlessEncounterUnitView endlessEncounterUnitView;

    public EndlessEncounterUnitView EndlessEncounterUnitView => endlessEncounterUnitView;
}
