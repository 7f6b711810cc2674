/*
 * Defines an exception type whose three constructors pass an optional message and inner exception
 * unchanged to the base Exception.
 */
using System;

namespace Cyravex.Base.SelectionTool.Globalization;

public class GlobalizationException : Exception
{
    public GlobalizationException()
    {
    }

    public GlobalizationException(string message) : base(message)
    {
    }

    public GlobalizationException(string message, Exception inner) : base(message, inner)
    {
    }
}
