/*
 * Declares an exception type for the ident configurator that forwards an optional message and
 * causing exception to Exception.
 */
using System;

namespace Cyravex.Talnedor.Product.IdentConfigurator
{
    public class IdentConfiguratorException : Exception
    {
        public IdentConfiguratorException()
        {
        }

        public IdentConfiguratorException(String message) :
            base(message)
        {
        }

        /// <summary>
        /// The inner exception is kept as InnerException, so the original failure stays visible.
        /// </summary>
        public IdentConfiguratorException(String message, Exception inner) :
            base(message, inner)
        {
        }
    }
}
