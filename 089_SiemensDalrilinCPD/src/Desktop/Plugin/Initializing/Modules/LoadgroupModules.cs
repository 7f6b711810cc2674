/*
 * Yields the load group modules: a group properties module and a load group circuit module. The
 * properties module draws on backend status calculation, infeed and hybrid starter helpers,
 * popups, commands and texts. The circuit module gets the CPD service, IEC infeed helper,
 * assistant and command factory.
 */
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup.Modules;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules
{
    public class LoadgroupModules : IPluginModuleGetter
    {
        /// <summary>
        /// Stored by reference; every argument is read lazily when GetPluginModules is enumerated.
        /// </summary>
        private readonly CpdModuleArguments m_Args;

        public LoadgroupModules(CpdModuleArguments args)
        {
            m_Args = args;
        }

        public IEnumerable<PluginModule> GetPluginModules()
        {
            // Receives the whole MainCircuitEnvironments object rather than its IEC or UL member.
            // It takes the status calculation service from the backend services, not from
            // CpdService.
            yield return new LoadgroupGroupPropertiesModule(
                m_Args.Services.Services.Backend.StatusCalculationService,                  // args.Services.Services.Backend.StatusCalculationService
                m_Args.Helpers.InfeedIecHelper,                                             // args.Helpers.InfeedIecHelper
                m_Args.Helpers.HybridStarterHelper,                                         // args.Helpers.HybridStarterHelper
                m_Args.Services.MainCircuitEnvironments,                                    // args.Services.MainCircuitEnvironments
                m_Args.Services.Services.Platform.PopupService,                             // args.Services.Services.Platform.PopupService
                m_Args.Services.PluginCommandFactory,                                       // args.Services.PluginCommandFactory
                m_Args.Services.CpdService.TextProvider                                     // args.Services.CpdService.TextProvider
                );

            // Only the IEC infeed helper is passed here, although the properties module above also
            // gets the hybrid starter helper.
            yield return new LoadGroupCircuitModule(
                m_Args.Services.CpdService,                                                 // args.Services.CpdService
                m_Args.Helpers.InfeedIecHelper,                                             // args.Helpers.InfeedIecHelper
                m_Args.Services.CpdService.Assistant,                                       // args.Services.CpdService.Assistant
                m_Args.Services.PluginCommandFactory                                        // args.Services.PluginCommandFactory
                );

        }

    }
}
