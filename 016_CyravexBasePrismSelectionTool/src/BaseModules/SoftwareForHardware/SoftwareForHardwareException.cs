/*
 * Exception type with no members of its own; each constructor passes its arguments unchanged to
 * System.Exception.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareForHardware;

public class SoftwareForHardwareException : Exception
{
    public SoftwareForHardwareException() : base()
    {
    }

    public SoftwareForHardwareException(string message) : base(message)
    {
    }

    /// <summary>
    /// Keeps the causing exception as InnerException, so its stack trace is not lost.
    /// </summary>
    public SoftwareForHardwareException(string message, Exception inner) : base(message, inner)
    {
    }
}
