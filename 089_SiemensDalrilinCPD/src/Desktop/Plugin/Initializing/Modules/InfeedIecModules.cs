/*
 * Yields the main circuit and infeed modules for IEC. The main circuit module wraps a basic view
 * sub-module built from both the IEC and UL infeed helpers. The infeed circuit module likewise
 * gets both helpers, while the settings module gets only the IEC one.
 */
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Modules;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules
{
    public class InfeedIecModules : IPluginModuleGetter
    {
        private readonly CpdModuleArguments m_Args;

        public InfeedIecModules(CpdModuleArguments args)
        {
            m_Args = args;
        }

        public IEnumerable<PluginModule> GetPluginModules()
        {
            // Created when enumeration starts, before the first yield. Each enumeration therefore
            // gets its own sub-module, passed into the main circuit module.
            var mainCircuitBasicViewSubModule = new MainCircuitBasicViewSubModule(
                m_Args.Helpers.InfeedIecHelper,
                m_Args.Helpers.InfeedUlHelper,
                m_Args.Services.CpdService.Assistant,
                m_Args.Services.CpdService,
                m_Args.Helpers.GraphHelper);

            yield return new MainCircuitModule(mainCircuitBasicViewSubModule);

            yield return new InfeedCircuitModule(
                m_Args.Services.Services,                   // args.Services.Services
                m_Args.Helpers.InfeedIecHelper,             // args.Helpers.InfeedIecHelper
                m_Args.Helpers.InfeedUlHelper,              // args.Helpers.InfeedUlHelper
                m_Args.Services.CpdService.Assistant,       // args.Services.CpdService.Assistant
                m_Args.Services.CpdService);              // args.Services.CpdService

            // Group properties module without dependencies, placed between the circuit and
            // settings modules in the yielded order.
            yield return new InfeedGroupPropertiesModuleBase();
            yield return new InfeedIecSettingsModule(m_Args.Services.Services,      // args.Services.Services
                m_Args.Helpers.InfeedIecHelper); // args.Helpers.InfeedIecHelper

        }
    }
}
