/*
 * Popup that lists camp stat upgrade panels and forwards their upgrade clicks. Init hooks the
 * close button to OnCloseButtonClick, gives each panel a new click signal routed to
 * StatPanelUpgradeClick, and then fills every panel through UpdateStats. A panel click is
 * re-dispatched by type through OnUpgradeClickSignal, and then every panel refreshes. Both
 * outgoing signals must be assigned before Init or any click, because they are dispatched without
 * a null check.
 */
using System.Collections.Generic;
using DG.Tweening;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CampUpgradePopupView : BaseView
{
    #region Properties
    public Signal<CampStatsType> OnUpgradeClickSignal { get; set; }
    public Signal OnCloseButtonClick { get; set; }
    #endregion

    #region Variables
    [Header("References")]
    [SerializeField] private CanvasGroup popupBody;
    [SerializeField] private List<CampUpgradeStatsPanel> statsPanels;
    [SerializeField] private Button closeButton;

    [Header("Animation Options")]
    [SerializeField] private float fadingTime;

    //Injected
    [Inject] public StatsHelper StatsHelper { get; set; }
    [Inject] public CurrencyManager CurrencyManager { get; set; }
    [Inject] public DataManager DataManager { get; set; }
    #endregion

    #region Methods



    public void Init()
    {
        closeButton.onClick.AddListener(() => { OnCloseButtonClick.Dispatch(); });

        foreach (var statPanel in statsPanels)
        {
            // The signal is created here and not by the panel, so the view owns the subscription
            // and each click arrives as the panel's CampStatsType.
            statPanel.OnUpgradeButtonClickSignal = new Signal<CampStatsType>();
            statPanel.OnUpgradeButtonClickSignal.AddListener(StatPanelUpgradeClick);
            statPanel.Init();
        }

        // Panels are filled only after they are initialised and subscribed, so the first values
        // are set on ready panels.
        UpdateStats();
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // The alpha is reset each time, so every Show fades from fully transparent even if an
        // earlier fade ended at 1.
        popupBody.alpha = 0.0f;
        popupBody.DOFade(1, fadingTime);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each panel shows its camp stat's stage, the value at that stage and the value at the next
    /// one, so stage 3 shows values for 3 and 4.
    /// </summary>
    public void UpdateStats()
    {
        foreach (var statPanel in statsPanels)
        {
            int stage = StatsHelper.GetCampStage(statPanel.Type);
            statPanel.SetStatsValues(stage, StatsHelper.GetCampStatValueAtStage(statPanel.Type, stage), StatsHelper.GetCampStatValueAtStage(statPanel.Type, stage + 1));
        }
    }
    private void StatPanelUpgradeClick(CampStatsType type)
    {
        // Handlers of the signal run first, and the panels refresh only after that through their
        // own UpdateValues.
        OnUpgradeClickSignal.Dispatch(type);
        foreach (var statPanel in statsPanels)
        {
            statPanel.UpdateValues();
        }
    }
    #endregion
}
