// Stand-in for the Nornemex Belly in-app purchase SDK: NornemexInAppStore (the platform store connection) and
// NornemexInAppStoreManager (its initialise event). Answers unpaid: nothing owned, no purchase paid, unless a test
// sets TestPurchaseResult or adds to Owned.
using System;
using System.Collections.Generic;
using NornemexBelly.IAP;
using UnityEngine;

public static class NornemexInAppStore
{
    /// <summary>Test hook: whether the store takes payment for a purchase; false (unpaid) unless a test sets it.</summary>
    public static bool TestPurchaseResult;

    /// <summary>The account's owned product ids: empty unless a paid purchase or a test adds one.</summary>
    public static readonly HashSet<string> Owned = new HashSet<string>();

    public static bool IsInitialised { get; private set; }

    /// <summary>Connects at once and reports through NornemexInAppStoreManager.OnStoreInitialize.</summary>
    public static void Initialise()
    {
        IsInitialised = true;
        Debug.Log("NornemexInAppStore: initialised with " + InAppShopManager.Items.Count + " product(s)");
        NornemexInAppStoreManager.RaiseStoreInitialize();
    }

    public static bool CheckSubscription(string productId) =>
        InAppShopManager.GetSubscription(productId) != null && InAppShopManager.IsPurchased(productId);

    /// <summary>Static state starts afresh on each play, as a domain reload leaves it.</summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
    static void ResetState()
    {
        TestPurchaseResult = false;
        Owned.Clear();
        IsInitialised = false;
    }
}

public static class NornemexInAppStoreManager
{
    public static event Action OnStoreInitialize;

    internal static void RaiseStoreInitialize() => OnStoreInitialize?.Invoke();

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
    static void ResetState()
    {
        OnStoreInitialize = null;
    }
}
