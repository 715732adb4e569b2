/*
 * A float data asset that wires its serialized preprocessors and initialisation into the
 * `ScriptableData<float>` base. Its arithmetic helpers read the stored value, combine it with the
 * argument, and write the result back through `Set`.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RenteVio.Internal.Utilities;
using RenteVio.Internal.DataBank.Preprocessors;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "FloatScriptableData", menuName = "RenteVio/Databank/Data/FloatScriptableData")]
    public class FloatScriptableData : ScriptableData<float>
    {
        [SerializeReference, NornemexSerialized] List<FloatPreprocessor> _preprocessors = new List<FloatPreprocessor>();

        [SerializeReference, NornemexSerialized] FloatInitialisation _initialisation = new FloatInitialisation();

        public override List<DataPreprocessor<float>> Preprocessors => _preprocessors.ToList<DataPreprocessor<float>>();

        public override DataInitialisation<float> Initialisation => _initialisation;

        /// <summary>
        /// The argument is added to the raw stored value; for example, 1.5 stored plus 2 sets 3.5.
        /// </summary>
        public void Add(float i)
        {
            Set(InternalGet() + i);
        }

        public void Multiply(float m)
        {
            Set(InternalGet() * m);
        }

        /// <summary>
        /// The int factor is promoted to float before multiplying; for example, 2.5 stored times 3
        /// sets 7.5.
        /// </summary>
        public void Multiply(int m)
        {
            Set(InternalGet() * m);
        }
    }

}
