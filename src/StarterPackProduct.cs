using System;
using RenteVio.Internal.MetaSystems;
using Random = UnityEngine.Random;
using UnityEngine;

/// <summary>
/// Adds a Create menu entry for these assets; fileName only sets the default name.
/// </summary>
[CreateAssetMenu(fileName = "Starter Pack Product", menuName = "FFA Products")]
public class StarterPackProduct : StoreProductData
{
    /// <summary>
    /// The store applies its products on every refresh and restore, owned or not: only an owned pack
    /// is handed to the game, through its bridge once the game has started it.
    /// </summary>
    public override void Apply(object source = null)
    {
        if (!IsPurchased || StrangeIoCBridge.Instance == null)
        {
            return;
        }

        StrangeIoCBridge.Instance.ApplyStarterPack();
    }
}
