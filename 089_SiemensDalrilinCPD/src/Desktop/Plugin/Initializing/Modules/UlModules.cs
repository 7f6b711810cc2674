/*
 * Yields the UL modules in a fixed order of five. The list is: infeed settings, feeder group
 * properties, feeder configure, electrical load configure, and load feeder group properties. Each
 * configure module is fed from the UL environment and UL helpers of the shared argument bundle.
 * Only the feeder group properties module is built without arguments.
 */
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.FeederUl.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC.Modules;

using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules
{
    public class UlModules : IPluginModuleGetter
    {
        /// <summary>
        /// Kept by reference; members are read only when enumeration reaches each module, so values
        /// set after construction are used.
        /// </summary>
        private readonly CpdModuleArguments m_Args;

        public UlModules(CpdModuleArguments args)
        {
            m_Args = args;
        }

        /// <summary>
        /// Lazy iterator: a caller that stops early never constructs the later modules. The
        /// electrical load module reads DataProvider.LoadDataProviderUl, which is null unless
        /// assigned.
        /// </summary>
        public IEnumerable<PluginModule> GetPluginModules()
        {
            /* InfeedUL */
            yield return new InfeedUlSettingsModule(
                m_Args.Services.Services,                                               // args.Services.Services
                m_Args.Helpers.InfeedUlHelper                                           // args.Helpers.InfeedUlHelper
                );

            /* Feeder UL */
            yield return new FeederUlGroupPropertiesModule();
            // Compared with the IEC feeder configure module, it gets no hybrid starter, sinamics
            // load or infeed helper and no feature service. It does get the UL feeder devices
            // creator, assistant, statistics, CpdService and command factory.
            yield return new FeederUlConfigureModule(
                m_Args.Services.Services,                                               // args.Services.Services
                m_Args.Services.MainCircuitEnvironments.Ul,                             // args.Services.MainCircuitEnvironments.Ul
                m_Args.Creators.FeederDevicesCreatorUl,                                 // args.Creators.FeederDevicesCreatorUl
                m_Args.Services.CpdService.Assistant,                                   // args.Services.CpdService.Assistant
                m_Args.Services.CpdService.Statistics,                                  // args.Services.CpdService.Statistics
                m_Args.Services.CpdService,                                             // args.Services.CpdService
                m_Args.Services.PluginCommandFactory                                    // args.Services.PluginCommandFactory

                );

            /* ElectricalLoad UL */
            yield return new ElectricalLoadUlConfigureModule(
                m_Args.Services.Services,                                               // args.Services.Services
                m_Args.Services.MainCircuitEnvironments.Ul,                             // args.Services.MainCircuitEnvironments.Ul
                m_Args.DataProvider.LoadDataProviderUl,                                 // args.DataProvider.LoadDataProviderUl
                m_Args.Helpers.InfeedUlHelper,                                          // args.Helpers.InfeedUlHelper
                m_Args.Helpers.GraphHelper,                                             // args.Helpers.GraphHelper
                m_Args.Services.PluginCommandFactory,                                   // args.Services.PluginCommandFactory
                m_Args.Services.CpdService                                            // args.Services.CpdService
                );

            /* LoadFeederUL */
            yield return new LoadFeederUlGroupPropertiesModule(
                m_Args.Services.Services,                                               // args.Services.Services
                m_Args.Services.MainCircuitEnvironments.Ul                              // args.Services.MainCircuitEnvironments.Ul
                );
        }
    }
}
