/*
 * Custom exception type whose constructors pass their arguments unchanged to the base Exception.
 */
using System;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2
{
    public class ModularDeviceConfiguratorException : Exception
    {
        public ModularDeviceConfiguratorException() { }
        public ModularDeviceConfiguratorException(string message) : base(message) { }
        /// <summary>
        /// Keeps the causing exception as InnerException for callers.
        /// </summary>
        public ModularDeviceConfiguratorException(string message, Exception inner) : base(message, inner) { }
    }
}
