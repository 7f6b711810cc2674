/*
 * Gives one access point to the CPD services, the IEC and UL main-circuit environments, the infeed
 * helpers, the command factory and the frequency converter providers.
 */
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ISilentTstController
    {
        ICpdServiceContainer TstService { get; }
        ICpdService CpdService { get; }
        ICpdMainCircuitEnvironments CpdMainCircuitEnvironments { get; }
        ICpdMainCircuitEnvironmentIec CpdMainCircuitEnvironmentIec { get; }
        ICpdMainCircuitEnvironmentUl CpdMainCircuitEnvironmentUl { get; }
        IInfeedIecHelper InfeedIecHelper { get; }
        IInfeedUlHelper InfeedUlHelper { get; }
        IPluginCommandFactory PluginCommandFactory { get; }
        IFrequencyConverterDeviceProviders FrequencyConverterDeviceProviders { get; }
        /// <summary>
        /// Returns an instance of any requested type T, for needs that the named properties do not
        /// cover.
        /// </summary>
        T Get<T>();
    }
}
