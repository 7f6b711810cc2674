/*
 * Yields a single hybrid starter navigation module. It is built from the platform navigation
 * service, read from the shared argument bundle at enumeration time.
 */
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.HybridStarter;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules
{
    public class HybridStarterNavigationModules : IPluginModuleGetter
    {
        private readonly CpdModuleArguments m_Args;

        public HybridStarterNavigationModules(CpdModuleArguments args)
        {
            m_Args = args;
        }

        public IEnumerable<PluginModule> GetPluginModules()
        {
            yield return new HybridStarterNavigationModule(
              m_Args.Services.Services.Platform.NavigationService
            );
        }
    }
}
