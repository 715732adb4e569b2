/*
 * Holds a Vector2 in an asset created from the editor menu, with writes that set it from a
 * transform, add to it or multiply it per component. Each write assigns the backing value and then
 * calls OnChangedMethod, so change handling sees the new value.
 */
using RenteVio.Internal.DataBank.Preprocessors;
using RenteVio.Internal.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "Vector2ScriptableData", menuName = Constants.ToolPath + "/Data/Vector2ScriptableData")]
    public class Vector2ScriptableData : ScriptableData<Vector2>
    {
        [NornemexSerialized]
        [SerializeReference] private List<Vector2Preprocessor> _preprocessors;
        /// <summary>
        /// Builds a new list on each read, so edits to the returned list leave the stored
        /// preprocessors untouched; a null field yields null, not an empty list.
        /// </summary>
        public override List<DataPreprocessor<Vector2>> Preprocessors => _preprocessors != null ?
            _preprocessors.ConvertAll(a => (DataPreprocessor<Vector2>)a) : null;
        [SerializeReference]
        [NornemexSerialized]
        private Vector2Initialisation _initialisation;
        public override DataInitialisation<Vector2> Initialisation => _initialisation;

        /// <summary>
        /// The Vector3 position is narrowed to x and y, dropping z.
        /// </summary>
        public void Set(Transform transform)
        {
            _value = transform.position;
            OnChangedMethod();
        }

        public void Add(Vector2 vector2)
        {
            _value = Value + vector2;
            OnChangedMethod();
        }

        public void Multiply(Vector2 m)
        {
            // Multiplication is per component: (2,3) times (4,5) gives (8,15).
            _value = Value * m;
            OnChangedMethod();
        }
    }
}
