using System;

namespace Shared.Common.ApplicationServices.Commons.Attribute;

/// <summary>
/// Marks a class with the interface it implements as a service (the type its registration is made for).
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
public sealed class ImplementsAttribute : System.Attribute
{
    public ImplementsAttribute(Type interfaceType)
    {
        InterfaceType = interfaceType;
    }

    /// <summary>The interface the marked class is registered for.</summary>
    public Type InterfaceType { get; }
}
