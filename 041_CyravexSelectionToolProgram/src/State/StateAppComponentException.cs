/*
 * Declares StateAppComponentException, an Exception subclass whose three constructors pass their
 * arguments unchanged to the matching base constructors.
 */
using System;

namespace Cyravex.SelectionTool.Program.State;

public class StateAppComponentException : Exception
{
    public StateAppComponentException()
        : base()
    {
    }

    public StateAppComponentException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// The wrapped exception becomes InnerException.
    /// </summary>
    public StateAppComponentException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
