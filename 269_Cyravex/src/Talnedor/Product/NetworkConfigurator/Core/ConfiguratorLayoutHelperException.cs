using System;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    /// <inheritdoc />
    public class ConfiguratorLayoutHelperException : Exception
    {
        /// <inheritdoc />
        public ConfiguratorLayoutHelperException()
        {
        }

        /// <inheritdoc />
        public ConfiguratorLayoutHelperException(string message) : base(message)
        {
        }

        /// <inheritdoc />
        public ConfiguratorLayoutHelperException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
