/*
 * String-typed data asset that can be created from the Unity asset menu. It hands the generic base
 * its serialized string preprocessors and initialisation, and adds three helpers: store an
 * object's name, append text, and format the current value.
 */
using RenteVio.Internal.DataBank.Preprocessors;
using RenteVio.Internal.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [CreateAssetMenu(fileName = "StringScriptableData", menuName = Constants.ToolPath + "/Data/StringScriptableData")]
    public class StringScriptableData : ScriptableData<string>
    {
        [NornemexSerialized]
        [SerializeReference] private List<StringPreprocessor> _preprocessors;
        /// <summary>
        /// Builds a new list of base-typed entries on every read, so edits to the result leave the
        /// field untouched; a null field yields null, not an empty list.
        /// </summary>
        public override List<DataPreprocessor<string>> Preprocessors => _preprocessors != null ?
            _preprocessors.ConvertAll(a => (DataPreprocessor<string>)a) : null;
        [NornemexSerialized]
        [SerializeReference] private StringInitialisation _initialisation;
        public override DataInitialisation<string> Initialisation => _initialisation;

        public void FromObject(UnityEngine.Object obj)
        {
            // Stores the object's name like the other writes, so the change callbacks run.
            _value = obj.name;
            OnChangedMethod();
        }

        public void Concatenate(string text)
        {
            // A null current value concatenates as empty, so appending "a" to null stores "a".
            _value = _value + text;
            OnChangedMethod();
        }

        public string Format(string format)
        {
            // Reads through Value rather than _value; format "Hi {0}" with value "x" returns "Hi
            // x".
            return string.Format(format, Value);
        }
    }
}
