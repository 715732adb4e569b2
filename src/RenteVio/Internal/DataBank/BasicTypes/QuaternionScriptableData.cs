/*
 * A quaternion data asset that only wires its serialized preprocessors and initialisation into the
 * `ScriptableData<Quaternion>` base. It adds no helpers of its own, so all writes go through the
 * base class.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RenteVio.Internal.DataBank.Preprocessors;
using RenteVio.Internal.Utilities;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "QuaternionScriptableData", menuName = "RenteVio/Databank/Data/QuaternionScriptableData")]
    public class QuaternionScriptableData : ScriptableData<Quaternion>
    {
        [NornemexSerialized, SerializeReference] List<QuaternionPreprocessor> _preprocessors = new List<QuaternionPreprocessor>();

        [NornemexSerialized, SerializeReference] QuaternionInitialisation _initialisation = new QuaternionInitialisation();
        public override List<DataPreprocessor<Quaternion>> Preprocessors => _preprocessors.ToList<DataPreprocessor<Quaternion>>();

        public override DataInitialisation<Quaternion> Initialisation => _initialisation;
    }
}
