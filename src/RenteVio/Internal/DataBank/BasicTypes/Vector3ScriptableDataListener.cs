/*
 * Scene component that fans each change of a 3D vector data asset out to four events in order:
 * whole vector, then x, y and z, skipping any that are null. For (1, 2, 3) they receive (1, 2, 3),
 * 1, 2 and 3.
 */
using RenteVio.Internal.DataBank.BasicTypes;
using RenteVio.Internal.Utilities;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu(Constants.ToolPath + "/DataListener/Vector3ScriptableDataListener")]
    public class Vector3ScriptableDataListener : ScriptableDataListener<Vector3, Vector3ScriptableData>
    {
        public Vector3UnityEvent OnChanged;
        public FloatUnityEvent OnXChanged;
        public FloatUnityEvent OnYChanged;
        public FloatUnityEvent OnZChanged;

        protected override void OnRaiseEvents(Vector3 value)
        {
            OnChanged?.Invoke(value);
            OnXChanged?.Invoke(value.x);
            OnYChanged?.Invoke(value.y);
            OnZChanged?.Invoke(value.z);
        }
    }
}
