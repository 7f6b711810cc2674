/*
 * Yields the IEC electrical load modules from the shared argument bundle. A dependency-free device
 * properties module comes first, then the configure module, which receives everything it needs
 * through its constructor.
 */
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Modules;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules
{
    public class ElectricalLoadIecModules : IPluginModuleGetter
    {
        private readonly CpdModuleArguments m_Args;

        public ElectricalLoadIecModules(CpdModuleArguments args)
        {
            m_Args = args;
        }

        /// <summary>
        /// Lazy iterator: the configure module's arguments are read from m_Args only when
        /// enumeration reaches it, not in the constructor.
        /// </summary>
        public IEnumerable<PluginModule> GetPluginModules()
        {
            yield return new ElectricalLoadDevicePropertiesModule();

            // Takes only the IEC environment, data provider and validator. It receives CpdService
            // as a whole and also several of its members separately. LoadDataProviderIec has no
            // default in the bundle, so it is null unless it was assigned before enumeration.
            yield return new ElectricalLoadIecConfigureModule(
                m_Args.Services.Services,                                               // args.Services.Services
                m_Args.Services.MainCircuitEnvironments.Iec,                            // args.Services.MainCircuitEnvironments.Iec
                m_Args.DataProvider.LoadDataProviderIec,                                // args.DataProvider.LoadDataProviderIec
                m_Args.Services.CpdService.LoadValidator.Iec,                           // args.Services.CpdService.LoadValidator.Iec
                m_Args.Helpers.InfeedIecHelper,                                         // args.Helpers.InfeedIecHelper
                m_Args.Services.CpdService.SinamicsLoadHelper,                          // args.Services.CpdService.SinamicsLoadHelper
                m_Args.Helpers.GraphHelper,                                             // args.Helpers.GraphHelper
                m_Args.Services.CpdService.FeatureService,                              // args.Services.CpdService.FeatureService
                m_Args.Services.PluginCommandFactory,                                   // args.Services.PluginCommandFactory
                m_Args.Services.CpdService                                            // args.Services.CpdService
                );
        }
    }
}
