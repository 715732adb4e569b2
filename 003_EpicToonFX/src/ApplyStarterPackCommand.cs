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

    public override void Execute()
    {
    }
}
