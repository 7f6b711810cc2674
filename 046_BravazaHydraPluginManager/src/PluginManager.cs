/*
 * Loads an assembly from a path relative to this library's directory into a fresh
 * HydraPluginLoadContext. It then picks a concrete type assignable to TInterface and instantiates
 * it. LoadPlugin runs the whole chain, while LoadPluginType stops before instantiation.
 */
using System;
using System.IO;
using System.Reflection;

namespace Bravaza.Hydra.PluginManager;

public class PluginManager<TInterface> where TInterface : class
{
    public static TInterface LoadPlugin(string relativePath)
    {
        Type type = LoadPluginType(relativePath);

        TInterface? instance;

        try
        {
            // This needs a parameterless constructor, and any exception raised here, including one
            // from the constructor, becomes a PluginCreateException.
            instance = (TInterface?)Activator.CreateInstance(type);
        }
        catch (Exception ex)
        {
            throw new PluginCreateException("Plugin create instance failed", ex);
        }

        if (instance == null)
        {
            throw new PluginCreateException("Plugin create failed");
        }

        return instance;
    }

    public static Type LoadPluginType(string relativePath)
    {
        return FindServiceType(LoadAssembly(relativePath));
    }

    private static Assembly LoadAssembly(string relativePath)
    {
        // The base is the directory of the assembly holding this code, not the working directory.
        // For example, "plugins/Foo/Foo.dll" under /app gives /app/plugins/Foo/Foo.dll and the
        // name Foo.
        string mainAssemblyFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!;

        string fullPath = Path.Join(mainAssemblyFile, relativePath);
        string assemblyName = Path.GetFileNameWithoutExtension(relativePath);

        // Each call makes a new context, so loading one path twice gives separate assemblies and
        // distinct Type objects.
        var loadContext = new HydraPluginLoadContext(fullPath);

        var assemblyNameObj = new AssemblyName(assemblyName);

        try
        {
            // The name goes through the context's Load override, which resolves it against
            // fullPath.
            return loadContext.LoadFromAssemblyName(assemblyNameObj);
        }
        catch (Exception ex)
        {
            throw new PluginLoadException("Plugin load failed", ex);
        }
    }

    private static Type FindServiceType(Assembly assembly)
    {
        Type? serviceType = null;
        // When several types match, the last one enumerated wins.
        foreach (Type type in assembly.GetTypes())
        {
            if (!type.IsAbstract && typeof(TInterface).IsAssignableFrom(type))
            {
                serviceType = type;
            }
        }

        if (serviceType == null)
        {
            throw new PluginLoadException("Plugin load failed");
        }

        return serviceType;
    }
}
