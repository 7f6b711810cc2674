/*
 * Prism module for module navigation whose constructor and Initialize only write log entries and
 * register no views or services.
 */
using Cyravex.Logging;

using Microsoft.Practices.Prism.Modularity;


namespace Cyravex.SelectionTool.Program.Navigation.ModuleNavigation;

internal class ModuleNavigationModule : IModule
{
    public ModuleNavigationModule()
    {
        GLog.Info(this, "ModuleNavigationModule Constructor starts");
    }

    public void Initialize()
    {
        GLog.Info(this, "ModuleNavigationModule Initialize() starts");
    }
}
