/*
 * Holds the load settings of a simulation as plain settable values. The parameterless constructor
 * keeps the defaults. The other constructor copies each wrapped Value from an ILoadSimulation, and
 * a null source leaves the defaults unchanged.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.LoadConfiguration;

namespace Siemens.Dalrilin.CPD.Common.Models.SerializeModels;

public class SerializableLoadSimulation
{
    public SerializableLoadSimulation()
    {

    }

    public SerializableLoadSimulation(ILoadSimulation loadSimulation)
    {
        if (loadSimulation == null)
        {
            return;
        }

        IsSimulationBasedOnLoadClass = loadSimulation.IsSimulationBasedOnLoadClass.Value;
        LoadType = loadSimulation.LoadType.Value;
        TorqueAtRatedSpeed = loadSimulation.TorqueAtRatedSpeed.Value;
        MomentOfInertiaEstimationMethod = loadSimulation.MomentOfInertiaEstimationMethod.Value;
        LoadShaft = loadSimulation.LoadShaft.Value;
        StartingMethod = loadSimulation.StartingMethod.Value;
        StartingTime = loadSimulation.StartingTime.Value;
        LoadClassType = loadSimulation.LoadClassType.Value;
        RealStartingTime = loadSimulation.RealStartingTime.Value;
        RelStartingCurrentLimit = loadSimulation.RelStartingCurrentLimit.Value;
    }

    /// <summary>
    /// The defaults apply only with the parameterless constructor or a null source; otherwise every
    /// property below is overwritten from the source.
    /// </summary>
    public string LoadType { get; set; } = "None";
    public double TorqueAtRatedSpeed { get; set; } = 100;
    public string MomentOfInertiaEstimationMethod { get; set; } = "Load type";
    public double LoadShaft { get; set; }
    public double StartingTime { get; set; }
    public string LoadClassType { get; set; } = "None";
    public double RealStartingTime { get; set; }
    public string StartingMethod { get; set; }
    /// <summary>
    /// The relative starting current limit is kept as text, with "4" as the default.
    /// </summary>
    public string RelStartingCurrentLimit { get; set; } = "4";
    public bool IsSimulationBasedOnLoadClass { get; set; }
}
