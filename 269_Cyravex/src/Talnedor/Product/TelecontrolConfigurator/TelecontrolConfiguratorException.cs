/*
 * Exception type for the telecontrol configurator that passes an optional message and inner
 * exception straight to System.Exception.
 */
using System;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator
{
    public class TelecontrolConfiguratorException :
        Exception
    {
        /// <summary>
        /// Leaves the message to the base class default.
        /// </summary>
        public TelecontrolConfiguratorException()
        {
        }

        public TelecontrolConfiguratorException(
            string message) :
            base(message)
        {
        }

        public TelecontrolConfiguratorException(
            string message,
            Exception inner) :
            base(message, inner)
        {
        }
    }
}
