using System;

namespace RenteVio.Internal.Utilities.Attributes
{
    /// <summary>
    /// Draws a preview of the referenced asset (a sprite, for example) under the field in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PreviewAttribute : Attribute
    {
    }
}
