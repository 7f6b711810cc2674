/*
 * Exception type for network component configurator errors; its three constructors pass any
 * message and inner exception straight to the base Exception.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator
{
    public class NetworkComponentConfiguratorException : Exception
    {
        public NetworkComponentConfiguratorException() { }
        public NetworkComponentConfiguratorException(string message) : base(message) { }
        public NetworkComponentConfiguratorException(string message, Exception inner) : base(message, inner) { }
    }
}
