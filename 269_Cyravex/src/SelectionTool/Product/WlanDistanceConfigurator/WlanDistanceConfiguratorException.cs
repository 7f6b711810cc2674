/*
 * Declares an exception type that adds no members of its own; its constructors pass an optional
 * message and inner exception to Exception.
 */
using System;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator;

public class WlanDistanceConfiguratorException : Exception
{
    public WlanDistanceConfiguratorException() { }
    public WlanDistanceConfiguratorException(string? message) : base(message) { }
    public WlanDistanceConfiguratorException(string? message, Exception? inner) : base(message, inner) { }
}
