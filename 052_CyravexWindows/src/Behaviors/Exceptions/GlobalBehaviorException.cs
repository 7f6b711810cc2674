using System;

namespace Cyravex.Windows.Behaviors.Exceptions;

/// <summary>
/// A behaviour was attached to, or set on, an element in a way it cannot work with; the message names the
/// element and its type.
/// </summary>
public class GlobalBehaviorException : Exception
{
    public GlobalBehaviorException(string message, string elementName, Type elementType)
        : base($"{message} (Element: '{elementName}', {elementType?.FullName})")
    {
        ElementName = elementName;
        ElementType = elementType;
    }

    public string ElementName { get; }

    public Type ElementType { get; }
}
