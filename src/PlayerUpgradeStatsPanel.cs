/*
 * An upgrade stats panel bound to one PlayerStatsType set in the Inspector, with a settable signal
 * that carries that type.
 */
using UnityEngine;
using strange.extensions.signal.impl;

public class PlayerUpgradeStatsPanel : UpgradeStatsPanel {

    [Header("Options")]
    [SerializeField] private PlayerStatsType type;

    public Signal<PlayerStatsType> OnUpgradeButtonClickSignal { get; set; }

    public PlayerStatsType Type => type;

    private void Start() {
    }
}
