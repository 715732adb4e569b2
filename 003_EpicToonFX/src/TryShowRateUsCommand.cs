using System.Collections;
using Google.Play.Review;
using strange.extensions.command.impl;
using UnityEngine;

public class TryShowRateUsCommand : Command
{
    [Inject]
    public StatesOptions StatesOptions { get; set; }
    [Inject]
    public StatesManager StatesManager { get; set; }
    [Inject]
    public CoroutineExecutor CoroutineExecutor { get; set; }

    public override void Execute()
    {
    }
    
    /// <summary>
    /// Waits for the configured rate-us cooldown in seconds; Execute never starts this coroutine.
    /// </summary>
    private IEnumerator TryShowRateUsCoroutine()
    {
        yield return new WaitForSeconds(StatesOptions.CallRateUsButtonCooldown);
    }
}
