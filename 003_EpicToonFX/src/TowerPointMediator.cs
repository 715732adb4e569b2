using UnityEngine;
using strange.extensions.mediation.impl;

public class TowerPointMediator : BaseTowerPointMediator
{
    [Inject]
    public TowerPointView TowerPointView { get => this._towerPointView; set => this._towerPointView = value; }

    private TowerPointView _towerPointView;

    /// <summary>
    /// Always returns null, so any base-class code that reads this view through the property gets
    /// nothing; the injected view is only reachable through TowerPointView.
    /// </summary>
    public override BaseTowerPointView BaseTowerPointView => null;
}
