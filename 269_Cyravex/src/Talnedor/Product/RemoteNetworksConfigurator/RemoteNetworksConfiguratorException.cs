/*
 * Exception the remote networks module throws when the selected device's type has no matching
 * factory.
 */
using System;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator
{
    public class RemoteNetworksConfiguratorException : Exception
    {
        public RemoteNetworksConfiguratorException(string message) : base(message)
        {
        }
    }
}
