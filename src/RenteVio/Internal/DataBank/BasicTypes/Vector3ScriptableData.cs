/*
 * Holds a Vector3 in an asset created from the editor menu, written from a transform's position,
 * by adding a vector or by per-component scaling. Every write assigns the backing value before
 * calling OnChangedMethod.
 */
using RenteVio.Internal.DataBank.Preprocessors;
using RenteVio.Internal.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "Vector3ScriptableData", menuName = Constants.ToolPath + "/Data/Vector3ScriptableData")]
    public class Vector3ScriptableData : ScriptableData<Vector3>
    {
        [NornemexSerialized]
        [SerializeReference] private List<Vector3Preprocessor> _preprocessors;
        /// <summary>
        /// Casts each stored preprocessor to the base type into a new list per read; a null field
        /// gives null rather than an empty list.
        /// </summary>
        public override List<DataPreprocessor<Vector3>> Preprocessors => _preprocessors != null ?
            _preprocessors.ConvertAll(a => (DataPreprocessor<Vector3>)a) : null;
        [NornemexSerialized]
        [SerializeReference] private Vector3Initialisation _initialisation;
        public override DataInitialisation<Vector3> Initialisation => _initialisation;

        /// <summary>
        /// Sets the value to the transform's position.
        /// </summary>
        public void Set(Transform transform)
        {
            _value = transform.position;
            OnChangedMethod();
        }

        /// <summary>
        /// Adds per component: (1,2,3) plus (0,1,-1) gives (1,3,2).
        /// </summary>
        public void Add(Vector3 vector3)
        {
            _value = Value + vector3;
            OnChangedMethod();
        }

        public void Multiply(Vector3 m)
        {
            // Scale multiplies per component: (1,2,3) scaled by (2,2,0) gives (2,4,0).
            _value = Vector3.Scale(Value, m);
            OnChangedMethod();
        }
    }
}
