using strange.extensions.signal.impl;

/// <summary>
/// Mediator for the camp's upgrade popup: shows and hides it on its signals and buys the stat
/// upgrades its panels ask for.
/// </summary>
public class CampUpgradePopupMediator : BaseMediator
{
    [Inject] public CampUpgradePopupView PopupView { get; set; }
    [Inject] public CurrencyManager CurrencyManager { get; set; }
    [Inject] public StatsHelper StatsHelper { get; set; }
    [Inject] public DataManager DataManager { get; set; }

    [Inject] public ShowUpgradeCampPopupSignal ShowUpgradeCampPopupSignal { get; set; }
    [Inject] public HideUpgradeCampPopupSignal HideUpgradeCampPopupSignal { get; set; }
    [Inject] public CampStatsUpdatedSignal CampStatsUpdatedSignal { get; set; }

    public override void OnRegister()
    {
        PopupView.OnUpgradeClickSignal = new Signal<CampStatsType>();
        PopupView.OnCloseButtonClick = new Signal();
        PopupView.Init();
        PopupView.OnUpgradeClickSignal.AddListener(ProcessUpgradeClick);
        PopupView.OnCloseButtonClick.AddListener(HideUpgradeCampPopupSignal.Dispatch);

        ShowUpgradeCampPopupSignal.AddListener(Show);
        HideUpgradeCampPopupSignal.AddListener(Hide);
    }

    public override void OnRemove()
    {
        ShowUpgradeCampPopupSignal.RemoveListener(Show);
        HideUpgradeCampPopupSignal.RemoveListener(Hide);
    }

    private void Show()
    {
        PopupView.UpdateStats();
        PopupView.Show();
    }

    private void Hide()
    {
        PopupView.Hide();
    }

    /// <summary>
    /// Pays the stat's next stage in coins, raises and saves it, then refreshes the panels and the
    /// camp. A stat at its last stage, or one the coins don't cover, is left and nothing is paid.
    /// </summary>
    private void ProcessUpgradeClick(CampStatsType type)
    {
        int cost = StatsHelper.GetCurrentCampStatUpgradeCost(type);
        if (StatsHelper.IsCampStatUpgradedToMax(type) || CurrencyManager.Gold < cost)
            return;

        CurrencyManager.RemoveCurrency(CurrencyType.Coins, cost);

        var statsInfo = DataManager.SaveInfo.CampStatsInfos.Find(value => value.Type == type);
        if (statsInfo == null)
            DataManager.SaveInfo.CampStatsInfos.Add(statsInfo = new CurrentCampStatsInfo { Type = type });
        statsInfo.StageNum++;
        DataManager.SaveData();

        PopupView.UpdateStats();
        CampStatsUpdatedSignal.Dispatch();
    }
}
