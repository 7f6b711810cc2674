/*
 * Yields the load group circuit breaker modules. A dependency-free group properties module comes
 * first, then a configurator module. The configurator combines the IEC repository, both the IEC
 * and UL environments and infeed helpers, and several CPD services.
 */
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules
{
    public class LoadGroupCbModules : IPluginModuleGetter
    {
        private readonly CpdModuleArguments m_Args;

        public LoadGroupCbModules(CpdModuleArguments args)
        {
            m_Args = args;
        }

        public IEnumerable<PluginModule> GetPluginModules()
        {
            // Takes no constructor arguments, so it is unaffected by how the argument bundle is
            // filled.
            yield return new LoadGroupCbGroupPropertiesModule();

            // Apart from the repository and the extra hybrid starter helper, its argument list
            // matches MainSwitchConfiguratorModule. Both UL and IEC data are passed even though
            // only an IEC repository is given. Any of these members left null in the bundle is
            // passed through unchanged.
            yield return new LoadGroupCbConfiguratorModule(
                m_Args.Services.Services,                                               // args.Services.Services
                m_Args.Repositories.LodGroupCbIecRepository,                            // args.Repositories.LodGroupCbIecRepository
                m_Args.Services.MainCircuitEnvironments.Iec,                            // args.Services.MainCircuitEnvironments.Iec
                m_Args.Helpers.InfeedIecHelper,                                         // args.Helpers.InfeedIecHelper
                m_Args.Services.MainCircuitEnvironments.Ul,                             // args.Services.MainCircuitEnvironments.Ul
                m_Args.Helpers.InfeedUlHelper,                                          // args.Helpers.InfeedUlHelper
                m_Args.Services.CpdService,                                             // args.Services.CpdService
                m_Args.Services.CpdService.Statistics,                                  // args.Services.CpdService.Statistics
                m_Args.Services.CpdService.DisclaimerService,                           // args.Services.CpdService.DisclaimerService
                m_Args.Helpers.GraphHelper,                                             // args.Helpers.GraphHelper
                m_Args.Services.PluginCommandFactory,                                   // args.Services.PluginCommandFactory
                m_Args.Helpers.HybridStarterHelper                                      // args.Helpers.HybridStarterHelper
                );
        }
    }
}
