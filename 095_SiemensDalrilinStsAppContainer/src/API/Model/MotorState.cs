/*
 * Typed motor record for SimulationState: an auto-selection flag, rated power and rated current as
 * doubles, and pole count and service factor as enum values. Both rated values have their own
 * slot, unlike the string path, where a single rated value is sent.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class MotorState : IMotorInputs
    {
        public bool IsAutoSelectionWrtRatedCurrent { get; set; }
        public double RatedPower { get; set; }
        public double RatedCurrent { get; set; }
        public NumberOfPoles NumberOfPoles { get; set; }
        public ServiceFactor UsedServiceFactor { get; set; }
    }
}
