/*
 * Loads a plugin assembly from a path relative to the executing assembly and picks the concrete
 * type that implements TInterface, creating an instance of it when asked. LoadPluginType runs
 * LoadAssembly and then FindServiceType, and LoadPlugin adds a parameterless creation step. Load
 * and lookup failures become PluginLoadException, and creation failures become
 * PluginCreateException.
 */
using System.Reflection;
using Bravaza.ECS.SizerAdapter.Exceptions;

namespace Bravaza.ECS.SizerAdapter;

public class PluginManager<TInterface>
    where TInterface : class
{
    public static TInterface LoadPlugin(string relativePath)
    {
        var type = LoadPluginType(relativePath);
        TInterface result;
        try
        {
            result = (TInterface) Activator.CreateInstance(type)!;
        }
        catch (Exception e)
        {
            throw new PluginCreateException("Plugin create instance failed", e);
        }

        if (result is null)
            throw new PluginCreateException("Plugin create failed");

        return result;
    }

    public static Type LoadPluginType(string relativePath)
    {
        var assembly = LoadAssembly(relativePath);
        var type = FindServiceType(assembly);
        return type;
    }

    private static Assembly LoadAssembly(string relativePath)
    {
        // For BravazaEngine/Bravaza.ECS.ConfigurationPlugin.dll the assembly name becomes
        // Bravaza.ECS.ConfigurationPlugin, loaded through a new context rooted at the full path.
        var pluginFullName = Path.Join(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), relativePath);
        var pluginName = Path.GetFileNameWithoutExtension(pluginFullName);

        var loadContext = new PluginLoadContext(pluginFullName);
        var assemblyName = new AssemblyName(pluginName);

        try
        {
            return loadContext.LoadFromAssemblyName(assemblyName);
        }
        catch (Exception e)
        {
            throw new PluginLoadException("Plugin load failed", e);
        }
    }

    private static Type FindServiceType(Assembly assembly)
    {
        Type? result = null;

        foreach (var type in assembly.GetTypes())
        {
            // Skips interfaces and abstract classes, and if several concrete types match, the last
            // one in GetTypes order wins.
            if (type.IsAbstract)
                continue;

            if (typeof(TInterface).IsAssignableFrom(type))
                result = type;
        }

        if (result is null)
            throw new PluginLoadException("Plugin load failed");

        return result;
    }
}
