/*
 * Typed application-parameter record for SimulationState. It holds a current-limiting flag plus
 * two nested mutable parts: the current limits and the voltage ramp.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class ApplicationParametersState : IApplicationParameters
    {
        public bool IsCurrentLimiting { get; set; }
        public CurrentLimitingState CurrentLimiting { get; set; }
        public VoltageRampState VoltageRamp { get; set; }
    }
}
