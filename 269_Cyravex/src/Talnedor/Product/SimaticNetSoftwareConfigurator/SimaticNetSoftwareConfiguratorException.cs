/*
 * Exception type raised for failures in this configurator, with the standard set of constructors.
 */
namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator;

using System;

public class SimaticNetSoftwareConfiguratorException : Exception
{
    public SimaticNetSoftwareConfiguratorException()
    {
    }

    public SimaticNetSoftwareConfiguratorException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Keeps the causing exception as InnerException, so the underlying failure stays visible to
    /// callers.
    /// </summary>
    public SimaticNetSoftwareConfiguratorException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
