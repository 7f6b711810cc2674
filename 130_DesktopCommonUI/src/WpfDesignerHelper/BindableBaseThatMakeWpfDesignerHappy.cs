using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Desktop.Common.UI.WpfDesignerHelper;

/// <summary>
/// Lets the WPF designer load view models whose assemblies lie beside this one: the first call
/// hooks an AssemblyResolve handler that looks for a requested assembly in this assembly's folder.
/// </summary>
public static class BindableBaseThatMakeWpfDesignerHappy
{
    private static readonly object Sync = new();
    private static bool _resolverAdded;

    public static void AddAssemblyResolver(string requester)
    {
        lock (Sync)
        {
            if (_resolverAdded)
                return;
            AppDomain.CurrentDomain.AssemblyResolve += ResolveFromOwnFolder;
            _resolverAdded = true;
        }
    }

    public static void AddAssemblyResolverOnlyForDesignMode(string requester)
    {
        if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            AddAssemblyResolver(requester);
    }

    private static Assembly ResolveFromOwnFolder(object sender, ResolveEventArgs args)
    {
        var folder = Path.GetDirectoryName(typeof(BindableBaseThatMakeWpfDesignerHappy).Assembly.Location);
        if (string.IsNullOrEmpty(folder))
            return null;
        var path = Path.Combine(folder, new AssemblyName(args.Name).Name + ".dll");
        return File.Exists(path) ? Assembly.LoadFrom(path) : null;
    }
}
