/*
 * Loads assemblies the runtime cannot find: the browser control's resolver goes first, then the
 * base directory's Plugins and data/Components trees are searched for a DLL named after the
 * request.
 */
using Cyravex.Base.Ui.Controls;
using Cyravex.IO;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Cyravex.SelectionTool.MainUIModule {
    internal class AssemblyResolver {
        private static string FindDll(ResolveEventArgs args, params string[] paths) {
            string path2 = Path.GetFullPath(Path.Combine(paths));
            if (!Directory.Exists(path2)) {
                return null;
            }
            if (args.Name is null) {
                return null;
            }
            // Keeps the name before the first comma, so "Foo, Culture=neutral" looks for Foo plus
            // the DLL extension in every subfolder.
            string path1 = args.Name.Split(new[] { ',' })[0];
            if (path1.Intersect(Path.GetInvalidFileNameChars()).Any()) {
                return null;
            }
            string fileName = Path.Combine(path1 + FileConstants.Extensions.Dll);
            return Directory.EnumerateFiles(path2, fileName, SearchOption.AllDirectories).FirstOrDefault();
        }
        public Assembly ResolveAssembly(object sender, ResolveEventArgs args) {
            try {
                Assembly assembly = WebBrowser.ResolveAssembly(sender, args);
                if (assembly != null) {
                    return assembly;
                }

                if (args.Name is null) {
                    return null;
                }

                string currentDirectoryName = AppDomain.CurrentDomain.BaseDirectory ?? string.Empty;
                // Plugins is searched before data/Components, so a same-named DLL in Plugins wins.
                string dllPath = FindDll(args, currentDirectoryName, "Plugins");
                if (dllPath is null) {
                    dllPath = FindDll(args, currentDirectoryName, "data", "Components");
                }
                return dllPath is null ? null : Assembly.LoadFrom(dllPath);

            } catch {
                return null;
            }
        }
    }
}
