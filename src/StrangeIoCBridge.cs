/*
 * Gives code outside injection a static way into injected services. Init stores the instance and
 * starts a coroutine that waits until a current-time request finishes, and ApplyStarterPack
 * dispatches its signal.
 */
using RenteVio.HomaBelly;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RenteVio.MetaSystems;
using UnityEngine.Events;

public class StrangeIoCBridge
{
    public static StrangeIoCBridge Instance;

    [Inject]
    public CoroutineExecutor CoroutineExecutor {get;set;}

    [Inject] 
    public ApplyStarterPackSignal ApplyStarterPackSignal {get;set;}

    [Inject]
    public CurrencyManager CurrencyManager {get;set;}

    public void Init()
    {
        // Instance stays null until Init runs, so static callers must come after it.
        Instance = this;
        CoroutineExecutor.StartCoroutine(InitStoreServices());
    }

    public void ApplyStarterPack()
    {
        ApplyStarterPackSignal.Dispatch();
    }

    public void ApplySubscription()
    {
    }

    IEnumerator InitStoreServices()
    {
        var request = TimeService.GetCurrentTime(null);

        yield return new WaitUntil(() => request.Finished);
    }
}
