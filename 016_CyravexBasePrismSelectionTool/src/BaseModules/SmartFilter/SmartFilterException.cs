/*
 * Exception carrying a message and, optionally, the inner exception that caused the failure.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter;

public class SmartFilterException : Exception
{
    public SmartFilterException(string message) : base(message) { }

    public SmartFilterException(string message, Exception inner) : base(message, inner) { }
}
