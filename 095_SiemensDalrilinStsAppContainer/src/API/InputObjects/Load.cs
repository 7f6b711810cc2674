/*
 * Immutable load description kept as strings, with two groups of fields chosen by
 * IsSimulationBasedOnLoadClass. When that flag is exactly "false" the load-curve fields apply;
 * otherwise LoadClass and EstimatedStartingTime apply. LoadBuilder fills the group that is not
 * used with empty strings.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

namespace Siemens.Dalrilin.Sts.AppContainer.API.InputObjects
{
    public class Load : ILoad
    {
        /// <summary>
        /// Kept as text, not a bool. AppInterface.InputLoad sends it unchanged and compares it with
        /// the literal "false".
        /// </summary>
        public string IsSimulationBasedOnLoadClass { get; }
        public string LoadCurveType { get; }
        public string PercentageTorqueAtRatedSpeed { get; }
        public string MomentOfInertia { get; }
        public string StartingTimeForMoICalculation { get; }
        /// <summary>
        /// LoadBuilder stores an estimator name here, or "None" when the moment of inertia is given
        /// directly.
        /// </summary>
        public string MomentOfInertiaCalculationMethod { get; }
        public string StartingMethod { get; }

        public string LoadClass { get; }
        public string EstimatedStartingTime { get; }

        public Load(
            string isSimulationBasedOnLoadClass,
            string loadCurveType,
            string percentageTorqueAtRatedSpeed,
            string momentOfInertia,
            string startingTimeForMoICalculation,
            string momentOfInertiaCalculationMethod,
            string startingMethod,
            string loadClass,
            string estimatedStartingTime)
        {
            IsSimulationBasedOnLoadClass = isSimulationBasedOnLoadClass;
            LoadCurveType = loadCurveType;
            PercentageTorqueAtRatedSpeed = percentageTorqueAtRatedSpeed;
            MomentOfInertia = momentOfInertia;
            StartingTimeForMoICalculation = startingTimeForMoICalculation;
            MomentOfInertiaCalculationMethod = momentOfInertiaCalculationMethod;
            StartingMethod = startingMethod;

            LoadClass = loadClass;
            EstimatedStartingTime = estimatedStartingTime;
        }
    }
}
