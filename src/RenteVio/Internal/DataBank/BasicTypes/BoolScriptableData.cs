/*
 * A boolean data asset, created from the asset menu, that stores its own preprocessors and
 * initialisation as serialized references and hands them to the `ScriptableData<bool>` base
 * through the overridden properties. Toggle writes back the negation of the stored value.
 */
using RenteVio.Internal.DataBank.Preprocessors;
using RenteVio.Internal.Utilities;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "BoolScriptableData", menuName = "RenteVio/Databank/Data/BoolScriptableData")]
    public class BoolScriptableData : ScriptableData<bool>
    {
        [NornemexSerialized, SerializeReference] List<BoolPreprocessor> _preprocessors = new List<BoolPreprocessor>();

        [NornemexSerialized, SerializeReference] BoolInitialisation _initialisation  = new BoolInitialisation();

        /// <summary>
        /// `ToList` builds a new list on each read, so callers can reorder or trim the result
        /// without touching `_preprocessors`.
        /// </summary>
        public override List<DataPreprocessor<bool>> Preprocessors => _preprocessors.ToList<DataPreprocessor<bool>>();

        public override DataInitialisation<bool> Initialisation => _initialisation;

        public void Toggle()
        {
            // Reads the raw stored value and routes its negation through `Set`, so a toggle takes
            // the same write path as any other assignment.
            Set(!InternalGet());
        }
    }
}
