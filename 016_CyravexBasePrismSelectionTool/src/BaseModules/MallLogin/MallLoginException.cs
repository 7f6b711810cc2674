/*
 * Exception type with the usual constructors: none, a message, or a message plus the exception
 * that caused it.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin;

public class MallLoginException : Exception
{
    public MallLoginException()
    {
    }

    public MallLoginException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Keeps the underlying failure as InnerException when rethrowing.
    /// </summary>
    public MallLoginException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
