/*
 * Transform-typed data asset that can be created from the Unity asset menu, supplying the generic
 * base with its serialized transform preprocessors and initialisation. Preprocessors builds a
 * fresh base-typed list on each read and returns null when the field is null.
 */
using RenteVio.Internal.DataBank.Preprocessors;
using RenteVio.Internal.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "TransformScriptableData", menuName = Constants.ToolPath + "/Data/TransformScriptableData")]
    public class TransformScriptableData : ScriptableData<Transform>
    {
        [NornemexSerialized]
        [SerializeReference] private List<TransformPreprocessor> _preprocessors;
        public override List<DataPreprocessor<Transform>> Preprocessors => _preprocessors != null ?
            _preprocessors.ConvertAll(a => (DataPreprocessor<Transform>)a) : null;
        [NornemexSerialized]
        [SerializeReference] private TransformInitialisation _initialisation;
        public override DataInitialisation<Transform> Initialisation => _initialisation;
    }
}
