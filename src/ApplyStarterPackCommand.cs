using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// StrangeIoC sets every injected property before it calls Execute.
/// </summary>
public class ApplyStarterPackCommand : Command
{
    [Inject]
    public RemoteConfigOptions RemoteConfigOptions {get;set;}

    [Inject]
    public DataManager DataManager {get;set;}

    [Inject]
    public CurrencyManager CurrencyManager {get;set;}

    [Inject]
    public EventsManager EventsManager {get;set;}

    [Inject]
    public PlayerStatsUpdatedSignal PlayerStatsUpdatedSignal {get;set;}

    [Inject]
    public PlayerOptions PlayerOptions {get;set;}

    /// <summary>
    /// Grants the pack once: its coins and its weapon, as remote config sets them. The store applies
    /// owned products on every refresh and restore, so a later run finds the pack kept as bought.
    /// </summary>
    public override void Execute()
    {
        if (PlayerOptions.StarterPackBought)
        {
            return;
        }

        PlayerOptions.StarterPackBought = true;
        CurrencyManager.AddCurrency(CurrencyType.Coins, RemoteConfigOptions.StarterPackCurrencyAmount, false);
        if (!string.IsNullOrEmpty(RemoteConfigOptions.StarterPackWeaponId))
        {
            PlayerManager.UnlockWeapon(null, RemoteConfigOptions.StarterPackWeaponId);
        }

        DataManager.SaveData();
        PlayerStatsUpdatedSignal.Dispatch();
    }
}
