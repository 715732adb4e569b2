using System;

namespace RenteVio.Internal.Utilities.Attributes
{
    /// <summary>
    /// Draws a separator line with an optional title above the field in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SeparatorAttribute : Attribute
    {
        public string Title { get; set; }
    }
}
