using System;

namespace RenteVio.Internal.Utilities
{
    /// <summary>
    /// Marks a serialised field, most often a [SerializeReference] one, for the in-house inspector.
    /// It changes nothing at runtime.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NornemexSerializedAttribute : Attribute
    {
    }
}
