/*
 * Scene component that fans each change of a 2D vector data asset out to three events in order:
 * whole vector, then x, then y. For (1, 2) they receive (1, 2), 1 and 2.
 */
using RenteVio.Internal.DataBank.BasicTypes;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu(Constants.ToolPath + "/DataListener/Vector2ScriptableDataListener")]
    public class Vector2ScriptableDataListener : ScriptableDataListener<Vector2, Vector2ScriptableData>
    {
        public Vector2UnityEvent OnChanged;
        public FloatUnityEvent OnXChanged;
        public FloatUnityEvent OnYChanged;

        protected override void OnRaiseEvents(Vector2 value)
        {
            OnChanged?.Invoke(value);
            OnXChanged?.Invoke(value.x);
            OnYChanged?.Invoke(value.y);
        }
    }
}
