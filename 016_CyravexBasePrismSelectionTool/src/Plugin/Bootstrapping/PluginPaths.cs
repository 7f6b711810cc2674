/*
 * Finds the application's plugin folders by probing a fixed series of candidate locations under
 * the assembly directory and the configured data folder, then lists their immediate subdirectories
 * as individual plugin directories. Native "Components" directories always come before "Plugins"
 * directories in combined results. The parameterless overloads resolve their services through the
 * service locator, so it must be configured before they are called. The parameterless combined
 * list is computed once and cached for the process lifetime, and GetPluginRootPath matches a
 * type's assembly folder against that cached list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.Configuration;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping
{
    public static class PluginPaths
    {
        public const string PluginFolderName = "Plugins";

        public const string NativePluginFolderName = "Components";

        /// <summary>
        /// Filled on the first parameterless GetAllPluginDirectories call and never refreshed, so
        /// plugin folders added or removed on disk afterwards are not seen through that overload.
        /// </summary>
        private static List<string>? _pluginDirectories;

        public static string RootPath => Path.GetFullPath(AssemblyLocation(ServiceLocator.Current.GetInstance<IAppAssemblyService>()));

        private static string AssemblyLocation(IAppAssemblyService appAssemblyService)
        {
            return appAssemblyService.AssemblyDirectory;
        }

        private static string DataFolderName(IConfiguration configuration)
        {
            return configuration.DataFolderPath;
        }

        public static IEnumerable<string> GetAllPluginDirectories()
        {
            List<string> FindDirectories()
            {
                return GetNativePluginDirectories().Concat(GetPluginDirectories()).ToList();
            }

            // ToList materialises the directory scan, so the cached value is a fixed snapshot
            // rather than a query that runs again on each enumeration.
            return _pluginDirectories ??= FindDirectories();
        }

        /// <summary>
        /// Unlike the parameterless overload, this one scans the disk again on every enumeration
        /// and does not touch the cache.
        /// </summary>
        public static IEnumerable<string> GetAllPluginDirectories(IAppAssemblyService appAssemblyService, IConfiguration configuration)
        {
            return GetNativePluginDirectories(appAssemblyService, configuration).Concat(
                GetPluginDirectories(appAssemblyService, configuration));
        }

        public static IEnumerable<string> GetNativePluginDirectories()
        {
            return GetNativePluginDirectories(ServiceLocator.Current.GetInstance<IAppAssemblyService>(), ServiceLocator.Current.GetInstance<IConfiguration>());
        }

        public static IEnumerable<string> GetNativePluginDirectories(IAppAssemblyService appAssemblyService, IConfiguration configuration)
        {
            var nativeDirectoriesPath = NativePluginsPath(appAssemblyService, configuration);

            // NativePluginsPath may return a folder that does not exist, so an empty sequence is
            // returned here instead of letting GetDirectories throw.
            if (!Directory.Exists(nativeDirectoriesPath)) return Enumerable.Empty<string>();

            return Directory.GetDirectories(nativeDirectoriesPath);
        }

        public static IEnumerable<string> GetPluginDirectories()
        {
            return GetPluginDirectories(ServiceLocator.Current.GetInstance<IAppAssemblyService>(), ServiceLocator.Current.GetInstance<IConfiguration>());
        }

        public static IEnumerable<string> GetPluginDirectories(IAppAssemblyService appAssemblyService, IConfiguration configuration)
        {
            if (!Directory.Exists(PluginsPath(appAssemblyService, configuration)))
                return Enumerable.Empty<string>();
            return Directory.GetDirectories(PluginsPath(appAssemblyService, configuration));
        }

        /// <summary>
        /// Returns the plugin directory that contains the type's assembly, or an empty string when
        /// there is none.
        /// </summary>
        public static string GetPluginRootPath(Type type)
        {
            var typeAssemblyLocation = Path.GetDirectoryName(type.Assembly.Location);
            if (typeAssemblyLocation == null)
                return string.Empty;
            
            var path = Path.GetFullPath(typeAssemblyLocation);
            // The trailing slash makes IsBaseOf compare whole folder names: ".../Plugins/Foo/" is
            // not a base of ".../Plugins/FooBar/", but it is a base of ".../Plugins/Foo/lib/".
            var typePath = new Uri(path + "/");
            // Native directories are listed first, so if both lists hold a matching entry, the
            // native one wins.
            return GetAllPluginDirectories().FirstOrDefault(r => new Uri(r + "/").IsBaseOf(typePath)) ?? string.Empty;
        }

        private static string NativePluginsPath(IAppAssemblyService appAssemblyService, IConfiguration configuration)
        {
            string path;
            // Probes in order: the data folder under the assembly directory, then "bin", then the
            // assembly directory itself.
            path = Path.GetFullPath(Path.Combine(AssemblyLocation(appAssemblyService), DataFolderName(configuration), NativePluginFolderName));
            if (Directory.Exists(path))
                return path;

            path = Path.Combine(AssemblyLocation(appAssemblyService), "bin", NativePluginFolderName);

            if (Directory.Exists(path))
                return path;

            path = Path.Combine(AssemblyLocation(appAssemblyService), NativePluginFolderName);

            // This last candidate is returned without checking that it exists; callers perform
            // that check.
            return path;
        }

        private static string PluginsPath(IAppAssemblyService appAssemblyService, IConfiguration configuration)
        {
            string path;
            path = Path.GetFullPath(Path.Combine(AssemblyLocation(appAssemblyService), PluginFolderName));
            if (Directory.Exists(path))
                return path;

            // Erstversuch: Bin-Ordner anhängen denn das ist die Klassische Deployment Struktur
            path = Path.Combine(AssemblyLocation(appAssemblyService), "bin", PluginFolderName);
            if (Directory.Exists(path))
                return path;

            path = Path.Combine(path, "..", "..", PluginFolderName);
            if (Directory.Exists(path))
                return path;

            // The data folder is joined to the assembly directory here; if DataFolderPath is
            // absolute, Path.Combine discards the assembly directory.
            path = Path.GetFullPath(Path.Combine(AssemblyLocation(appAssemblyService),DataFolderName(configuration), PluginFolderName));

            if (Directory.Exists(path))
                return path;

            path = Path.GetFullPath(Path.Combine(DataFolderName(configuration), PluginFolderName));

            if (Directory.Exists(path))
                return path;

            path = Path.Combine(path, "..", "..", PluginFolderName);


            // May point to a folder that does not exist; GetPluginDirectories then returns an
            // empty sequence.
            return path;
        }
    }
}
