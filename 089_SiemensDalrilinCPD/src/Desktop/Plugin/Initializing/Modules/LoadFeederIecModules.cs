/*
 * Yields one IEC load feeder group properties module. It is built from the service container and
 * the IEC main circuit environment of the shared argument bundle.
 */
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Interfaces;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC.Modules;
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Modules
{
    public class LoadFeederIecModules : IPluginModuleGetter
    {
        private readonly CpdModuleArguments m_Args;

        public LoadFeederIecModules(CpdModuleArguments args)
        {
            m_Args = args;
        }

        public IEnumerable<PluginModule> GetPluginModules()
        {
            // Only the IEC environment is passed; the UL counterpart is yielded separately by the
            // UL module getter.
            yield return new LoadFeederIecGroupPropertiesModule(
                m_Args.Services.Services,            // args.Services.Services
                m_Args.Services.MainCircuitEnvironments.Iec     // args.Services.MainCircuitEnvironments.Iec
                );
        }
    }
}
