using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only Coins is seeded in Init, so any other CurrencyType throws KeyNotFoundException on add or
/// remove.
/// </summary>
public class CurrencyManager
{
    public Dictionary<CurrencyType, int> Currencies { get; private set; }
    public int Gold => Currencies[CurrencyType.Coins];
    /// <summary>
    /// Number of the stage being played, as StatesManager keeps it in PlayerData.
    /// </summary>
    public int CurrentLevelNumber => PlayerData.CurrentLevel;
    [Inject]
    public PlayerOptions PlayerOptions { get => playerOptions; set => playerOptions = value; }
    [Inject]
    public DataManager DataManager { get => dataManager; set => dataManager = value; }
    [Inject]
    public RemoteConfigOptions RemoteConfigOptions { get => remoteConfigOptions; set => remoteConfigOptions = value; }
    [Inject]
    public OnCurrencyAmountUpdatedSignal OnCurrencyAmountUpdated { get => onCurrencyAmountUpdated; set => onCurrencyAmountUpdated = value; }
    [Inject]
    public SpawnCurrencySignal SpawnCurrencySignal { get => spawnCurrencySignal; set => spawnCurrencySignal = value; }

    private PlayerOptions playerOptions;
    private DataManager dataManager;
    private RemoteConfigOptions remoteConfigOptions;
    private OnCurrencyAmountUpdatedSignal onCurrencyAmountUpdated;
    private SpawnCurrencySignal spawnCurrencySignal;

    /// <summary>
    /// A player with saved progress starts with the saved coins; a new player with the base amount.
    /// </summary>
    public void Init()
    {
        Currencies = new()
        {
            {
                CurrencyType.Coins,
                dataManager.HasSavedData ? dataManager.PlayerData.CurrentCoins : playerOptions.DefaultGoldAmount
            }
        };
        dataManager.PlayerData.CurrentCoins = Currencies[CurrencyType.Coins];
    }

    /// <summary>
    /// Pass saveImmediately false to batch several additions; the player data is updated in memory
    /// but saved only by a later save call.
    /// </summary>
    public void AddCurrency(CurrencyType type, int amount, bool saveImmediately = true)
    {
        Currencies[type] += amount;

        if (type == CurrencyType.Coins)
        {
            dataManager.PlayerData.CurrentCoins = Currencies[type];
            if (saveImmediately)
                dataManager.SaveData();
        }

        // Listeners receive the currency type and read the new total from Currencies.
        onCurrencyAmountUpdated.Dispatch(type);
    }

    public void RemoveCurrency(CurrencyType type, int amount)
    {
        // No lower bound is applied, so removing more than the balance leaves a negative amount,
        // which is also saved.
        Currencies[type] -= amount;

        if (type == CurrencyType.Coins)
        {
            dataManager.PlayerData.CurrentCoins = Currencies[type];
            dataManager.SaveData();
        }

        onCurrencyAmountUpdated.Dispatch(type);
    }

    public Currency GetCurrency(CurrencyType type)
    {
        return new Currency(this, type);
    }

    /// <summary>
    /// Saves the player data, including additions made with saveImmediately false.
    /// </summary>
    public void Save()
    {
        dataManager.SaveData();
    }

    public void ResetCoinsProgress()
    {
        // Memory and saved data are zeroed together so the persisted balance cannot disagree with
        // the in-game one.
        dataManager.PlayerData.CurrentCoins = Currencies[CurrencyType.Coins] = 0;
        dataManager.SaveData();
        onCurrencyAmountUpdated.Dispatch(CurrencyType.Coins);
    }
}
