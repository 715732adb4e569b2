/*
 * An integer data asset that supplies its serialized preprocessors and initialisation to the
 * `ScriptableData<int>` base. `Add` and `Multiply` read the stored value, apply integer arithmetic
 * with the argument, and store the result through `Set`.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RenteVio.Internal.Utilities;
using RenteVio.Internal.DataBank.Preprocessors;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "IntScriptableData", menuName = "RenteVio/Databank/Data/IntScriptableData")]
    public class IntScriptableData : ScriptableData<int>
    {
        [SerializeReference, NornemexSerialized] List<IntPreprocessor> _preprocessors = new List<IntPreprocessor>();

        [NornemexSerialized, SerializeReference] IntInitialisation _initialisation = new IntInitialisation();

        /// <summary>
        /// Each read returns a fresh list upcast to the base preprocessor type.
        /// </summary>
        public override List<DataPreprocessor<int>> Preprocessors => _preprocessors.ToList<DataPreprocessor<int>>();

        public override DataInitialisation<int> Initialisation => _initialisation;

        public void Add (int i)
        {
            // For example, 7 stored plus -2 sets 5.
            Set(InternalGet() + i);
        }
        public void Multiply(int m)
        {
            Set(InternalGet() * m);
        }
    }
}
