/*
 * Supplies the injected FlameTowerView as the view that the base mediator's registration and
 * trigger handling act on.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class FlameTowerMediator : BaseTowerMediator, ITriggerEventsListener
{
    [Inject]
    public FlameTowerView FlameTower { get => this._flameTower; set => this._flameTower = value; }

    private FlameTowerView _flameTower;

    protected override BaseTowerView BaseTowerView => this._flameTower;
}
