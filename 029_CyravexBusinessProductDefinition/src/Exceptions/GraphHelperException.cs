/*
 * Defines a plain Exception subclass whose constructors only forward an optional message and inner
 * cause to the base class.
 */
using System;

namespace Cyravex.Business.ProductDefinition.Exceptions;

public class GraphHelperException : Exception
{
    public GraphHelperException() { }

    public GraphHelperException(string message) : base(message) { }

    public GraphHelperException(string message, Exception inner) : base(message, inner) { }
}
