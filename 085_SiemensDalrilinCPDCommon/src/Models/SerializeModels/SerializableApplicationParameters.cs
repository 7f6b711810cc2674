/*
 * Holds the application parameters of a simulation as plain settable values. The parameterless
 * constructor keeps the defaults: current limiting is on and the relative limit is 4. The other
 * constructor copies each wrapped Value from an IApplicationParametersSimulation.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.ApplicationParametersConfiguration;

namespace Siemens.Dalrilin.CPD.Common.Models.SerializeModels;

public class SerializableApplicationParameters
{
    public SerializableApplicationParameters()
    {

    }

    public SerializableApplicationParameters(IApplicationParametersSimulation applicationParametersSimulation)
    {
        // A null source does not throw; it leaves the defaults in place.
        if (applicationParametersSimulation == null)
        {
            return;
        }

        IsCurrentLimiting = applicationParametersSimulation.IsCurrentLimiting.Value;
        RelativeStartingCurrentLimit = applicationParametersSimulation.RelativeStartingCurrentLimit.Value;
        StartingVoltage = applicationParametersSimulation.StartingVoltage.Value;
        AbsoluteStartingCurrentLimit = applicationParametersSimulation.AbsoluteStartingCurrentLimit.Value;
        // The source's StartingTime is stored under the name VoltageRampStartingTime.
        VoltageRampStartingTime = applicationParametersSimulation.StartingTime.Value;
    }

    public double StartingVoltage { get; set; }
    public bool IsCurrentLimiting { get; set; } = true;
    public double RelativeStartingCurrentLimit { get; set; } = 4;
    public double AbsoluteStartingCurrentLimit { get; set; }
    public double VoltageRampStartingTime { get; set; }
}
