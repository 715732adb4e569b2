/*
 * Supplies the injected TowerView as the view that the base mediator registers and keeps updated.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class TowerMediator : BaseTowerMediator, ITriggerEventsListener
{
    [Inject]
    public TowerView TowerView { get => this._towerView; set => this._towerView = value; }

    private TowerView _towerView;

    protected override BaseTowerView BaseTowerView => _towerView;
}
