/*
 * Serializable initialisation classes, one for each basic type, that the data assets'
 * SerializeReference initialisation fields can hold. Seven of the eight add nothing and keep their
 * base type's behaviour. The transform variant overrides GetInitialValue to return null, so it
 * supplies no transform as the initial value.
 */
using RenteVio.Internal.Utilities;
using System;
using UnityEngine;

namespace RenteVio.Internal.DataBank.Preprocessors
{
    [Serializable]
    public class DefaultBoolInitialisation : BoolInitialisation
    {
    }

    [Serializable]
    public class DefaultFloatInitialisation : FloatInitialisation
    {
    }

    [Serializable]
    public class DefaultIntInitialisation : IntInitialisation
    {
    }

    [Serializable]
    public class DefaultQuaternionInitialisation : QuaternionInitialisation
    {
    }

    [Serializable]
    public class DefaultStringInitialisation : StringInitialisation
    {
    }

    [Serializable]
    public class DefaultTransformInitialisation : TransformInitialisation
    {
        public override Transform GetInitialValue()
        {
            return null;
        }
    }

    [Serializable]
    public class DefaultVector2Initialisation : Vector2Initialisation
    {
    }

    [Serializable]
    public class DefaultVector3Initialisation : Vector3Initialisation
    {
    }
}
