using System;

namespace RenteVio.Internal.Utilities.Attributes
{
    /// <summary>
    /// Shows the field in the inspector only while the named bool field of the same object is true.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ConditionalHideAttribute : Attribute
    {
        public readonly string ConditionalSourceField;

        public ConditionalHideAttribute(string conditionalSourceField)
        {
            ConditionalSourceField = conditionalSourceField;
        }
    }
}
