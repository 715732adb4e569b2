/*
 * Scene component that splits each invocation of a 3D vector event asset into four events, called
 * in order: the vector, then x, y and z, each skipped if null. For (4, 5, 6) they receive (4, 5,
 * 6), 4, 5 and 6.
 */
using RenteVio.Internal.DataBank.BasicTypes;
using RenteVio.Internal.Utilities;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu(Constants.ToolPath + "/EventListener/Vector3ScriptableEventListener")]
    public class Vector3ScriptableEventListener : ScriptableEventListenerBase<Vector3, Vector3ScriptableEvent>
    {
        public Vector3UnityEvent OnInvoked;
        public FloatUnityEvent OnInvokedWithX;
        public FloatUnityEvent OnInvokedWithY;
        public FloatUnityEvent OnInvokedWithZ;
        protected override void OnRaiseEvents(Vector3 value)
        {
            OnInvoked?.Invoke(value);
            OnInvokedWithX?.Invoke(value.x);
            OnInvokedWithY?.Invoke(value.y);
            OnInvokedWithZ?.Invoke(value.z);
        }
    }
}
