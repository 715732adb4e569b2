/*
 * Gives each basic type its own non-generic subclass of SerialisedDataInitialisation, which Unity
 * can serialise where a generic class would not do. [Serializable] lets each one be saved inside
 * the object that holds it.
 */
using System;
using UnityEngine;

namespace RenteVio.Internal.DataBank.Preprocessors
{
    /// <summary>
    /// The initial value of each basic data asset, set in the inspector.
    /// </summary>
    [Serializable]
    public class BoolInitialisation : SerialisedDataInitialisation<bool>
    {
    }

    [Serializable]
    public class FloatInitialisation : SerialisedDataInitialisation<float>
    {
    }

    [Serializable]
    public class IntInitialisation : SerialisedDataInitialisation<int>
    {
    }

    /// <summary>
    /// Quaternion, Vector2 and Vector3 are Unity structs, so each initialisation holds its own
    /// value.
    /// </summary>
    [Serializable]
    public class QuaternionInitialisation : SerialisedDataInitialisation<Quaternion>
    {
    }

    [Serializable]
    public class StringInitialisation : SerialisedDataInitialisation<string>
    {
    }

    /// <summary>
    /// Transform differs from the others: it is a UnityEngine.Object, so the initial value is a
    /// reference to a component rather than a plain value.
    /// </summary>
    [Serializable]
    public class TransformInitialisation : SerialisedDataInitialisation<Transform>
    {
    }

    [Serializable]
    public class Vector2Initialisation : SerialisedDataInitialisation<Vector2>
    {
    }

    [Serializable]
    public class Vector3Initialisation : SerialisedDataInitialisation<Vector3>
    {
    }
}
