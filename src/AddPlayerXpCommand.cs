/*
 * Shows the gained XP as floating text at the player's head, adds it to the player's data and then
 * dispatches PlayerXpUpdatedSignal, so listeners run after the total has changed.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class AddPlayerXpCommand : Command
{
    [Inject]
    public DataManager DataManager {get;set;}

    [Inject]
    public PrefabsManager PrefabsManager {get;set;}

    [Inject]
    public float Amount {get;set;}

    [Inject]
    public StatsHelper StatsHelper { get; set; }

    [Inject]
    public CommonOptions CommonOptions { get; set; }

    [Inject]
    public PlayerXpUpdatedSignal PlayerXpUpdatedSignal { get; set; }

    [Inject]
    public EventsManager EventsManager { get; set; }

    public override void Execute()
    {        
        var prefab = PrefabsManager.LoadPrefab(Prefabs.FloatingTextPrefab);
        var textObject = Object.Instantiate(prefab, StatsHelper.PlayerHead.position, Quaternion.identity);       

        var floatingText = textObject.GetComponent<FloatingText>();
        // The "F0" format rounds to a whole number, so an amount of 12.6 shows as "13".
        floatingText.Init(Amount.ToString("F0"), StatsHelper.MainCamera);

        DataManager.PlayerData.AddXp(Amount);

        PlayerXpUpdatedSignal.Dispatch();
    }
}
