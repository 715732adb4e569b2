using System;
using System.ComponentModel;
using System.Reflection;

/// <summary>
/// Reads the resource path that an enum value names in its [Description] attribute.
/// </summary>
public static class EnumPathExtensions
{
    /// <summary>
    /// The value's [Description] text; a value without one throws, since it names no resource.
    /// </summary>
    public static string GetPath(this Enum value)
    {
        FieldInfo field = value.GetType().GetField(value.ToString());
        var description = field?.GetCustomAttribute<DescriptionAttribute>();
        if (description == null)
            throw new ArgumentException($"{value.GetType().Name}.{value} has no [Description] path.");

        return description.Description;
    }
}
