/*
 * Sets up the plugin manager's exception tree: PluginLoadException and PluginCreateException both
 * derive from PluginManagerException. Callers can catch every plugin failure through the base
 * type, or tell a failed load from a failed instantiation.
 */
using System;

namespace Bravaza.Hydra.PluginManager
{
    /// <summary>
    /// PluginManager throws this when instantiation throws or yields null.
    /// </summary>
    public class PluginCreateException : PluginManagerException
    {
        public PluginCreateException()
        {
        }

        public PluginCreateException(string message) : base(message)
        {
        }

        public PluginCreateException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// PluginManager throws this when loading fails or no matching concrete type exists.
    /// </summary>
    public class PluginLoadException : PluginManagerException
    {
        public PluginLoadException()
        {
        }

        public PluginLoadException(string message) : base(message)
        {
        }

        public PluginLoadException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class PluginManagerException : Exception
    {
        public PluginManagerException()
        {
        }

        public PluginManagerException(string message) : base(message)
        {
        }

        public PluginManagerException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
