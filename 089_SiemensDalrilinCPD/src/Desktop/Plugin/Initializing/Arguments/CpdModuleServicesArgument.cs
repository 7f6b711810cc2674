/*
 * Carries five service dependencies as settable properties: a service container, the core service,
 * an IEC fuse selector, a command factory and main circuit environments. Unassigned properties
 * stay null.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments
{
    public class CpdModuleServicesArgument
    {
        #region Properties

        public ICpdServiceContainer Services { get; set; }

        public ICpdService CpdService { get; set; }

        public IIecFuseSelector IecFuseSelector { get; set; }

        public IPluginCommandFactory PluginCommandFactory { get; set; }

        public ICpdMainCircuitEnvironments MainCircuitEnvironments { get; set; }

        #endregion Properties
    }
}
