/*
 * Holds the motor settings of a simulation as plain settable values. The constructor copies each
 * wrapped Value from an IMotorSimulation, and a null source leaves the defaults unchanged.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.MotorConfiguration;

namespace Siemens.Dalrilin.CPD.Common.Models.SerializeModels;

public class SerializableMotorSimulation
{
    public SerializableMotorSimulation()
    {

    }

    public SerializableMotorSimulation(IMotorSimulation motorSimulation)
    {
        if (motorSimulation == null)
        {
            return;
        }

        MotorLabel = motorSimulation.MotorLabel.Value;
        IsAutoSelectionWrtRatedCurrent = motorSimulation.IsAutoSelectionWrtRatedCurrent.Value;
        RatedPower = motorSimulation.RatedPower.Value;
        RatedCurrent = motorSimulation.RatedCurrent.Value;
        NumberOfPoles = motorSimulation.NumberOfPoles.Value;
        ServiceFactor = motorSimulation.ServiceFactor.Value;
    }

    public string MotorLabel { get; set; } = string.Empty;
    public bool IsAutoSelectionWrtRatedCurrent { get; set; }
    public double RatedPower { get; set; }
    public double RatedCurrent { get; set; }
    /// <summary>
    /// The number of poles and the service factor are strings, with defaults "4" and "1".
    /// </summary>
    public string NumberOfPoles { get; set; } = "4";
    public string ServiceFactor { get; set; } = "1";
}
