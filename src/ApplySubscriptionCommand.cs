using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// StrangeIoC fills these properties before Execute runs.
/// </summary>
public class ApplySubscriptionCommand : Command
{
    [Inject]
    public RemoteConfigOptions RemoteConfigOptions {get;set;}

    [Inject]
    public EventsManager EventsManager {get;set;}

    [Inject]
    public CommonOptions CommonOptions {get;set;}

    [Inject]
    public DataManager DataManager {get;set;}

    /// <summary>
    /// The subscription's benefit is a game without interstitials: the save keeps ads off, and
    /// AdsManager shows none while it does. Applying twice changes nothing more.
    /// </summary>
    public override void Execute()
    {
        DataManager.SaveInfo.ShowAds = false;
        DataManager.SaveData();
    }
}
