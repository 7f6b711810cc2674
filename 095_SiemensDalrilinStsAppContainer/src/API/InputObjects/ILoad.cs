/*
 * Read-only load inputs in which every value is a string, including the flag and the numeric
 * quantities.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.InputObjects
{
    public interface ILoad
    {
        /// <summary>
        /// This flag is text rather than bool, so callers must compare strings.
        /// </summary>
        string IsSimulationBasedOnLoadClass { get; }

        string LoadCurveType { get; }

        string PercentageTorqueAtRatedSpeed { get; }

        string MomentOfInertia { get; }

        string StartingTimeForMoICalculation { get; }

        string MomentOfInertiaCalculationMethod { get; }

        string StartingMethod { get; }

        string LoadClass { get; }

        string EstimatedStartingTime { get; }
    }
}
