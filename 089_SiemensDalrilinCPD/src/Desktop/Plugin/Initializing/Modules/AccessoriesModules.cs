/*
 * Yields the accessories plugin modules from the shared argument bundle. The configure module gets
 * both the IEC and UL main circuit environments, plus backend, platform and CPD services. The
 * article overview module gets only the change tracker and the accessories creators. The device
 * properties module needs no dependencies.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.Modules;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules
{
    public class AccessoriesModules : IPluginModuleGetter
    {
        private readonly CpdModuleArguments m_Args;

        public AccessoriesModules(CpdModuleArguments args)
        {
            m_Args = args;
        }

        /// <summary>
        /// An iterator, so each module is constructed only when the caller enumerates to it.
        /// Argument members are read at that moment, and enumerating again builds new instances.
        /// </summary>
        public IEnumerable<PluginModule> GetPluginModules()
        {
            yield return new AccessoriesConfigureModule(
                m_Args.Services.MainCircuitEnvironments.Iec,
                m_Args.Services.MainCircuitEnvironments.Ul,
                m_Args.Services.Services.Backend.ChangeTracker,
                m_Args.Services.Services.Platform.PopupService,
                m_Args.Services.Services.Backend.SessionStorage,
                m_Args.Services.Services.Platform.NavigationService,
                m_Args.Services.CpdService.Statistics,
                m_Args.Services.CpdService.TextProvider,
                m_Args.Creators.AccessoriesCreators,
                m_Args.Services.PluginCommandFactory);

            // Reads the same change tracker and accessories creators members that the configure
            // module above receives.
            yield return new AccessoriesArticleOverviewModule(
                m_Args.Services.Services.Backend.ChangeTracker,
                m_Args.Creators.AccessoriesCreators);

            yield return new AccessoriesDevicePropertiesModule();
        }
    }
}
