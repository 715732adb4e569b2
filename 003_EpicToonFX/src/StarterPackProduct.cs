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
    public override void Apply(object source = null)
    {
    }
}
