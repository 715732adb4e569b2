/*
 * Adds a camp stats type, set in the inspector, to an upgrade stats panel, and sends that type
 * through the panel's own signal when its button is clicked.
 */
using System;
using strange.extensions.signal.impl;

public class CampUpgradeStatsPanel : UpgradeStatsPanel
{
    /// <summary>
    /// The `new` keyword hides the base signal, so code that holds the panel as an
    /// UpgradeStatsPanel reaches the base property, not this one.
    /// </summary>
    public new Signal<CampStatsType> OnUpgradeButtonClickSignal { get; set; }

    public CampStatsType Type => type;

    [UnityEngine.Header("Options")]
    [UnityEngine.SerializeField]
    private CampStatsType type;

    private void Start()
    {
        uiButton.onClick.AddListener(() =>
        {
            // A click before the signal is assigned dispatches nothing.
            OnUpgradeButtonClickSignal?.Dispatch(type);
        });
    }
}
