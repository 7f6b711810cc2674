/*
 * Exception type carrying an optional message and, through the third constructor, an underlying
 * cause.
 */
using System;

namespace Cyravex.SelectionTool.Program.Navigation;

public class NavigationManagerException : Exception
{
    public NavigationManagerException()
    {
    }

    public NavigationManagerException(string message) : base(message)
    {
    }

    /// <summary>
    /// Keeps the original error as InnerException.
    /// </summary>
    public NavigationManagerException(string message, Exception inner) : base(message, inner)
    {
    }
}
