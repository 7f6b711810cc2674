/*
 * Declares an Exception subclass whose constructors pass an optional message and inner exception
 * to the base.
 */
using System;

namespace Cyravex.Windows.Extensions.ComponentOne;

public class ComponentOneException : Exception
{
    public ComponentOneException() { }
    public ComponentOneException(string message) : base(message) { }
    public ComponentOneException(string message, Exception inner) : base(message, inner) { }
}
