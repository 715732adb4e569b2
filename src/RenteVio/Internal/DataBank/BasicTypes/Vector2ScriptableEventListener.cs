/*
 * Scene component that splits each invocation of a 2D vector event asset into three events, called
 * in order: the vector, then x, then y. For (4, 5) they receive (4, 5), 4 and 5.
 */
using RenteVio.Internal.DataBank.BasicTypes;
using RenteVio.Internal.Utilities;
using UnityEngine;

namespace RenteVio.Internal.DataBank.BasicTypes
{
    [AddComponentMenu(Constants.ToolPath + "/EventListener/Vector2ScriptableEventListener")]
    public class Vector2ScriptableEventListener : ScriptableEventListenerBase<Vector2, Vector2ScriptableEvent>
    {
        public Vector2UnityEvent OnInvoked;
        public FloatUnityEvent OnInvokedWithX;
        public FloatUnityEvent OnInvokedWithY;
        protected override void OnRaiseEvents(Vector2 value)
        {
            OnInvoked?.Invoke(value);
            OnInvokedWithX?.Invoke(value.x);
            OnInvokedWithY?.Invoke(value.y);
        }
    }
}
