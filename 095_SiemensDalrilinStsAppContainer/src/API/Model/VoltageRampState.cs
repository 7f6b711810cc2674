/*
 * Voltage-ramp settings for ApplicationParametersState: starting voltage as an int and ramp-up
 * time as a double, where the ApplicationParameters input object keeps both as strings.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class VoltageRampState : IVoltageRamp
    {
        public int StartingVoltage { get; set; }
        public double RampUpTime { get; set; }
    }
}
