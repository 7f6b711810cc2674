// Missing from the first commit: the design-time helper that CableDeviceViewModel's designer-only constructor calls.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Desktop.Cable.UI.Frontend;

public static class WpfDesignerHelper
{
    public static class BindableBaseThatMakeWpfDesignerHappy
    {
        /// <summary>
        /// In the WPF designer only: resolves the assemblies that the designed view model needs from this assembly's
        /// folder, which the designer's own process does not search. Outside the designer it does nothing.
        /// </summary>
        public static void AddAssemblyResolverOnlyForDesignMode(string requester)
        {
            if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                return;
            }

            string folder = Path.GetDirectoryName(typeof(WpfDesignerHelper).Assembly.Location);
            AppDomain.CurrentDomain.AssemblyResolve += (_, args) =>
            {
                string candidate = Path.Combine(folder ?? string.Empty, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(candidate) ? Assembly.LoadFrom(candidate) : null;
            };
        }
    }
}
