using System;

namespace Cyravex.Windows.Controls.Icons;

/// <summary>
/// Thrown when an SVG icon cannot be read or turned into WPF elements.
/// </summary>
public class SvgIconException : Exception
{
    public SvgIconException(string message)
        : base(message)
    {
    }

    public SvgIconException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
