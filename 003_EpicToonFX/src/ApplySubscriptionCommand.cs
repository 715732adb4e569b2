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

    public override void Execute()
    {
    }
}
