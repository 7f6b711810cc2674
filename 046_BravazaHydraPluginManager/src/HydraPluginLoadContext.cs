/*
 * Loads a plugin in its own assembly load context, finding its managed and native dependencies
 * from the dependency data next to the plugin's main assembly. Anything the resolver cannot place
 * is left to the runtime's default handling.
 */
using System;
using System.Reflection;
using System.Runtime.Loader;

namespace Bravaza.Hydra.PluginManager
{
    internal class HydraPluginLoadContext : AssemblyLoadContext
    {
        private readonly AssemblyDependencyResolver _resolver;

        public HydraPluginLoadContext(string pluginPath)
        {
            _resolver = new AssemblyDependencyResolver(pluginPath);
        }

        protected override Assembly? Load(AssemblyName assemblyName)
        {
            string? assemblyPath = _resolver.ResolveAssemblyToPath(assemblyName);
            if (assemblyPath != null)
            {
                // Loading by path keeps this assembly in this context, apart from copies in other
                // contexts.
                return LoadFromAssemblyPath(assemblyPath);
            }
            // Returning null defers the name to the default context.
            return null;
        }

        protected override IntPtr LoadUnmanagedDll(string unmanagedDllName)
        {
            string? libraryPath = _resolver.ResolveUnmanagedDllToPath(unmanagedDllName);
            if (libraryPath != null)
            {
                return LoadUnmanagedDllFromPath(libraryPath);
            }
            // IntPtr.Zero hands the native lookup back to the runtime's default probing.
            return IntPtr.Zero;
        }
    }
}
