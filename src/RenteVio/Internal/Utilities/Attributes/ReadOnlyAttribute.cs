using System;

namespace RenteVio.Internal.Utilities.Attributes
{
    /// <summary>
    /// Shows the field greyed out in the inspector, so it is seen but not edited there.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReadOnlyAttribute : Attribute
    {
    }
}
