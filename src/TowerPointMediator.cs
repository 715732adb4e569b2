using UnityEngine;
using strange.extensions.mediation.impl;

public class TowerPointMediator : BaseTowerPointMediator
{
    [Inject]
    public TowerPointView TowerPointView { get => this._towerPointView; set => this._towerPointView = value; }

    private TowerPointView _towerPointView;

    /// <summary>
    /// Supplies the injected view to the base mediator's trigger and payment handling.
    /// </summary>
    public override BaseTowerPointView BaseTowerPointView => _towerPointView;
}
