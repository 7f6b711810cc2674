namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Cyravex.Plugin;
    using Cyravex.Plugin.Cloud;

    /// <summary>
    /// Entry point for plugin loading: assemblies are loaded first, then instances are created from
    /// the discovered types. Failures are collected in Exceptions rather than thrown.
    /// </summary>
    public interface IPluginAssembliesLoader
    {
        /// <summary>
        /// Plugin assemblies collection.
        /// </summary>
        IReadOnlyCollection<Assembly> PluginAssemblies { get; }

        /// <summary>
        /// Plugin type collection.
        /// </summary>
        IReadOnlyCollection<Type> PluginTypes { get; }

        /// <summary>
        /// Plugin exceptions.
        /// </summary>
        IReadOnlyCollection<PluginLoadException> Exceptions { get; }

        /// <summary>
        /// Create described plugin instances and resolve depedencies.
        /// </summary>
        void CreatePluginInstances();

        /// <summary>
        /// Plugin instances which were loaded.
        /// </summary>
        IEnumerable<TstPlugin> PluginInstances { get; }

        /// <summary>
        /// CloudPlugin instances which were loaded.
        /// </summary>
        IEnumerable<TstPluginCloud> PluginInstancesCloud { get; }

        /// <summary>
        /// Load plugin assemblies from plugin path with paths.
        /// </summary>
        void LoadPluginAssemblies();
    }
}
