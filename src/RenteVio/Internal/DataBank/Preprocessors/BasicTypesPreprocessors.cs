using System;
using UnityEngine;

namespace RenteVio.Internal.DataBank.Preprocessors
{
    /// <summary>
    /// Bases of the preprocessors that each basic data asset lists; a concrete subclass decides what is
    /// stored in place of the incoming value.
    /// </summary>
    [Serializable]
    public abstract class BoolPreprocessor : DataPreprocessor<bool>
    {
    }

    [Serializable]
    public abstract class FloatPreprocessor : DataPreprocessor<float>
    {
    }

    [Serializable]
    public abstract class IntPreprocessor : DataPreprocessor<int>
    {
    }

    [Serializable]
    public abstract class QuaternionPreprocessor : DataPreprocessor<Quaternion>
    {
    }

    [Serializable]
    public abstract class StringPreprocessor : DataPreprocessor<string>
    {
    }

    [Serializable]
    public abstract class TransformPreprocessor : DataPreprocessor<Transform>
    {
    }

    [Serializable]
    public abstract class Vector2Preprocessor : DataPreprocessor<Vector2>
    {
    }

    [Serializable]
    public abstract class Vector3Preprocessor : DataPreprocessor<Vector3>
    {
    }
}
