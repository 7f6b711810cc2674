/*
 * A custom exception type whose constructors pass the message and cause straight to Exception.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern;


public class ComparePresenterException : Exception
{
    public ComparePresenterException()
    {
    }

    public ComparePresenterException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Keeps the original failure reachable as InnerException.
    /// </summary>
    public ComparePresenterException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
