/*
 * Yields the IEC feeder modules: a group properties module with no dependencies, then the feeder
 * configure module. The configure module draws on the service, creator and helper groups of the
 * shared argument bundle.
 */
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.FeederIec.Modules;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules
{
    public class IecModules : IPluginModuleGetter
    {
        /// <summary>
        /// Held by reference; its members are read only during enumeration, so values assigned
        /// after construction still reach the modules.
        /// </summary>
        private readonly CpdModuleArguments m_Args;

        public IecModules(CpdModuleArguments args)
        {
            m_Args = args;
        }

        public IEnumerable<PluginModule> GetPluginModules()
        {
            yield return new FeederIecGroupPropertiesModule();

            // Among the modules here it takes the widest CPD dependency set. It uses the IEC
            // environment and feeder devices creator, the hybrid starter and IEC infeed helpers,
            // and the sinamics load helper, assistant, statistics and feature service. It also
            // receives CpdService itself.
            yield return new FeederIecConfigureModule(
                m_Args.Services.Services,                                           // args.Services.Services
                m_Args.Services.MainCircuitEnvironments.Iec,                        // args.Services.MainCircuitEnvironments.Iec
                m_Args.Creators.FeederDevicesCreatorIec,                            // args.Creators.FeederDevicesCreatorIec
                m_Args.Helpers.HybridStarterHelper,                                 // args.Helpers.HybridStarterHelper
                m_Args.Services.CpdService.SinamicsLoadHelper,                      // args.Services.CpdService.SinamicsLoadHelper
                m_Args.Services.CpdService.Assistant,                               // args.Services.CpdService.Assistant
                m_Args.Services.CpdService.Statistics,                              // args.Services.CpdService.Statistics
                m_Args.Helpers.InfeedIecHelper,                                     // args.Helpers.InfeedIecHelper
                m_Args.Services.CpdService,                                         // args.Services.CpdService
                m_Args.Services.PluginCommandFactory,                               // args.Services.PluginCommandFactory
                m_Args.Services.CpdService.FeatureService                           // args.Services.CpdService.FeatureService
                );
        }
    }
}
