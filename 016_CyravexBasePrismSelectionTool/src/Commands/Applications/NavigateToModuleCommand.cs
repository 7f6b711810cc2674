/*
 * Takes a module name, passed as a string parameter, and routes it to one of two commands. Three
 * fixed names count as network configurators and go to ShowNetworkConfiguratorCommand. Every other
 * name goes to ShowPluginModuleCommand. CanExecute accepts a configurator name when the
 * configurator command accepts it. Otherwise it falls back to asking whether a loaded plugin
 * module's full type name matches. Execute applies the same name test but does not repeat those
 * checks.
 */
using System.Linq;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Base.Prism.SelectionTool.Plugin;
namespace Cyravex.Base.Prism.SelectionTool.Commands.Applications
{
    public class NavigateToModuleCommand : ApplicationCommand
    {
        public override bool CanExecute(object parameter)
        {
            var moduleName = GetModuleName(parameter);
            if (IsNetworkConfigurator(moduleName))
            {
                var showNetworkConfiguratorCommand = new ShowNetworkConfiguratorCommand();
                if (showNetworkConfiguratorCommand.CanExecute(moduleName))
                {
                    return true;
                }
            }

            // A configurator name that the configurator command rejects still gets a chance here
            // as a plugin module.
            return IsPluginModule(moduleName);
        }

        private static bool IsPluginModule(string moduleName)
        {
            // Compares against the namespace-qualified type name of each module instance, so a
            // short class name never matches.
            return global::Cyravex.ServiceLocation.ServiceLocator.Current
                .GetInstance<IPluginRepository>()
                .GetAllModules()
                .Any(x => x.GetType().FullName == moduleName);
        }

        public override void Execute(object parameter)
        {
            var moduleName = GetModuleName(parameter);
            if (IsNetworkConfigurator(moduleName))
            {
                var showNetworkConfiguratorCommand = new ShowNetworkConfiguratorCommand();
                showNetworkConfiguratorCommand.Execute(moduleName);
            }
            else
            {
                var showPluginModuleCommand = new ShowPluginModuleCommand();
                showPluginModuleCommand.Execute(moduleName);
            }
        }

        private static string GetModuleName(object parameter)
        {
            // Any non-string parameter yields null.
            return parameter as string;
        }

        private static bool IsNetworkConfigurator(string moduleName)
        {
            return moduleName == "LogicalNetworkConfigurator" ||
                   moduleName == "PhysicalNetworkConfigurator" ||
                   moduleName == "Dc24VoltConfigurator";
        }
    }
}
