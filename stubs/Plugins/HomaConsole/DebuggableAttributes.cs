// Stand-in for the Homa Console (RenteVio.HomaConsole.Core.Attributes): the attributes that mark a class, its fields
// and its named actions for the debug console.
using System;

namespace RenteVio.HomaConsole.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DebuggableClassAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DebuggableFieldAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class DebuggableActionAttribute : Attribute
    {
        /// <summary>The action's name in the console.</summary>
        public string Name { get; set; }
    }
}
