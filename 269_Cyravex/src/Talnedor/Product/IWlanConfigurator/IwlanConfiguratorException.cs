/*
 * Exception type for configurator errors; adds no state beyond Exception.
 */
using System;

namespace Cyravex.Talnedor.Product.IWlanConfigurator;

public class IwlanConfiguratorException : Exception
{
    public IwlanConfiguratorException() { }

    public IwlanConfiguratorException(string message)
        : base(message) { }

    /// <summary>
    /// Keeps the underlying cause as InnerException.
    /// </summary>
    public IwlanConfiguratorException(string message, Exception inner)
        : base(message, inner) { }
}
