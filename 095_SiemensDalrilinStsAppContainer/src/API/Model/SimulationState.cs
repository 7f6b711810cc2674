/*
 * Gathers the six typed state parts into one mutable object. Unlike the other state classes it
 * implements no interface, and each part stays null until assigned.
 */
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class SimulationState
    {
        public EnvironmentAndSupplyState EnvironmentAndSupply { get; set; }
        public MotorState MotorState { get; set; }
        public LoadState LoadState { get; set; }
        public ApplicationParametersState ApplicationParameters { get; set; }
        public AdditionalFunctionsState AdditionalFunctions { get; set; }
        public SettingsState SettingsState { get; set; }
    }
}
