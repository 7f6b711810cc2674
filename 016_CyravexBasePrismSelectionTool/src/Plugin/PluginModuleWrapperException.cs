/*
 * Internal exception that pairs a message with a causing exception, passing both unchanged to the
 * base Exception.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class PluginModuleWrapperException : Exception
    {
        public PluginModuleWrapperException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
