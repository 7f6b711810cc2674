/*
 * Carries a utilization result: oil temperature, total, thermal and mechanical utilization, and a
 * four-state status.
 */
namespace HydraCalc.DataModel
{
    public class ResultsCalcUtilization
    {
        public double OilTemperature { get; set; }
        public double GearboxTotalUtilization { get; set; }
        public double GearboxThermalUtilization { get; set; }
        public double GearboxMechanicalUtilization { get; set; }
        /// <summary>
        /// Defaults to GREEN, the value 0, when never set.
        /// </summary>
        public GearboxStatus Status { get; set; }
    }
    public enum GearboxStatus
    {
        /// <summary>
        /// The aliases reuse these values, so Acceptable and GREEN compare equal.
        /// </summary>
        GREEN, YELLOW, RED, UNKNOWN,
        // the names GearboxStatusAnalysis (054) gives the same four states
        Acceptable = GREEN, Excessive = YELLOW, Overloaded = RED, Error = UNKNOWN
    }
}
