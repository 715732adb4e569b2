/*
 * Gives each value type a concrete, non-generic UnityEvent subclass marked Serializable, so a
 * field of that type can hold inspector-wired listeners that are invoked with the value.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Serializable UnityEvents, one per value type, so listeners can show them in the inspector.
    /// </summary>
    [Serializable] public class BoolUnityEvent : UnityEvent<bool> { }
    [Serializable] public class FloatUnityEvent : UnityEvent<float> { }
    [Serializable] public class IntUnityEvent : UnityEvent<int> { }
    [Serializable] public class QuaternionUnityEvent : UnityEvent<Quaternion> { }
    [Serializable] public class StringUnityEvent : UnityEvent<string> { }
    /// <summary>
    /// Transform is a reference type, so listeners receive the live component, unlike the
    /// struct-based events, whose values arrive as copies.
    /// </summary>
    [Serializable] public class TransformUnityEvent : UnityEvent<Transform> { }
    [Serializable] public class Vector2UnityEvent : UnityEvent<Vector2> { }
    [Serializable] public class Vector3UnityEvent : UnityEvent<Vector3> { }
    [Serializable] public class ObjectUnityEvent : UnityEvent<object> { }
}
