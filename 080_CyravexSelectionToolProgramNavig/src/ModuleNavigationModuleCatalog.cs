using Cyravex.Logging;
using Cyravex.SelectionTool.Program.Navigation.ModuleNavigation;
using Cyravex.SelectionTool.Program.Navigation.Persistence;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation;

using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.SelectionTool.Program.Navigation;

/// <summary>
/// The navigation part's Prism modules (module navigation and solution navigation), added to the shell's module catalog
/// the way its ConfigureModuleCatalog adds the other application modules: by type name and assembly-qualified name.
/// (The first commit held only this file's usings; the class is written from them and from the shell's AddAppModule.)
/// </summary>
public static class ModuleNavigationModuleCatalog
{
    public static void AddModules(IModuleCatalog moduleCatalog)
    {
        foreach (var type in new[] { typeof(ModuleNavigationModule), typeof(SolutionNavigationModule) })
        {
            GLog.Info(typeof(ModuleNavigationModuleCatalog), "adding navigation module " + type.Name);
            moduleCatalog.AddModule(new ModuleInfo(type.Name, type.AssemblyQualifiedName));
        }
    }
}
