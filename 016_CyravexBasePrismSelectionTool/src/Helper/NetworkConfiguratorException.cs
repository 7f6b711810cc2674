/*
 * An exception type whose constructors mirror the base Exception's, plus one whose flag picks a
 * fixed message or none.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.Helper;

public class NetworkConfiguratorException : Exception
{
    public NetworkConfiguratorException()
    {
    }

    /// <summary>
    /// False passes a null message, so the base Exception reports its own generic default text
    /// instead.
    /// </summary>
    public NetworkConfiguratorException(bool defaultError) : base(defaultError ? "unknown configurator type" : null)
    {
    }

    public NetworkConfiguratorException(string message) : base(message)
    {
    }

    public NetworkConfiguratorException(string message, Exception inner) : base(message, inner)
    {
    }
}
