using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Populates the <see cref="BlackboardData"/> at the beginning of play.
    /// </summary>
    public static class BlackboardBootstrap
    {
        /// <summary>
        /// Finds all assets of type <see cref="BlackboardData"/> at initialisation, then initialises <see cref="BlackboardData.Load()"/>.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void Initialization()
        {
            // Includes assets that are loaded but not referenced by any scene, so their initial
            // values exist before the first scene awakes.
            foreach (BlackboardData data in Resources.FindObjectsOfTypeAll<BlackboardData>())
            {
                // Load only seeds missing values; a key already set keeps its value.
                data.Load();
            }
        }
    }
}
