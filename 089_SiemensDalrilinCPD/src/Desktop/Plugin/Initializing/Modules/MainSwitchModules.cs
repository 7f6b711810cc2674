/*
 * Yields the main switch modules in order: device properties, group properties, then a
 * configurator. The configurator takes both the IEC and UL main switch repositories, environments
 * and infeed helpers. It also receives CPD services for statistics, disclaimers, graphs and
 * commands.
 */
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules
{
    public class MainSwitchModules : IPluginModuleGetter
    {
        private readonly CpdModuleArguments m_Args;

        public MainSwitchModules(CpdModuleArguments args)
        {
            m_Args = args;
        }

        public IEnumerable<PluginModule> GetPluginModules()
        {
            // The two properties modules take no arguments and do not depend on the bundle's
            // contents.
            yield return new MainSwitchDevicePropertiesModule();

            yield return new MainSwitchGroupPropertiesModule();

            // Receives IEC and UL data side by side, each repository followed by its environment
            // and infeed helper. Unlike the load group configurator, it gets no hybrid starter
            // helper.
            yield return new MainSwitchConfiguratorModule(
                m_Args.Services.Services,                                               // args.Services.Services
                m_Args.Repositories.MainSwitchIecRepository,                            // args.Repositories.MainSwitchIecRepository
                m_Args.Repositories.MainSwitchUlRepository,                             // args.Repositories.MainSwitchUlRepository
                m_Args.Services.MainCircuitEnvironments.Iec,                            // args.Services.MainCircuitEnvironments.Iec
                m_Args.Helpers.InfeedIecHelper,                                         // args.Helpers.InfeedIecHelper
                m_Args.Services.MainCircuitEnvironments.Ul,                             // args.Services.MainCircuitEnvironments.Ul
                m_Args.Helpers.InfeedUlHelper,                                          // args.Helpers.InfeedUlHelper
                m_Args.Services.CpdService,                                             // args.Services.CpdService
                m_Args.Services.CpdService.Statistics,                                  // args.Services.CpdService.Statistics
                m_Args.Services.CpdService.DisclaimerService,                           // args.Services.CpdService.DisclaimerService
                m_Args.Helpers.GraphHelper,                                             // args.Helpers.GraphHelper
                m_Args.Services.PluginCommandFactory                                    // args.Services.PluginCommandFactory
                );
        }
    }
}
