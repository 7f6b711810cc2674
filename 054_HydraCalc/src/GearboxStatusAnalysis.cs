using HydraCalc.DataModel;

namespace HydraCalc
{
    /// <summary>
    /// This class provides automatic determination of the <c>GearboxStatus</c>
    /// with respect to a given utilization value.<br/>
    /// The status is determined by the following rules:<br/>
    /// <list type="bullet">
    /// <item>
    /// <description>If <c>utilization &gt; 120</c>: <c>GearboxStatus Overloaded</c> </description>
    /// </item>
    /// 
    /// <item>
    /// <description>If <c>120 &gt;= utilization &gt;= 100</c>: <c>GearboxStatus Excessive</c> </description>
    /// </item>
    /// 
    /// <item>
    /// <description>If <c>100 &gt; utilization &gt;= 0</c>: <c>GearboxStatus Acceptable</c> </description>
    /// </item>
    /// 
    /// <item>
    /// <description>If <c>utilization &lt; 0</c>: <c>Error</c> </description>
    /// </item>
    /// </list>
    /// </summary>
    public class GearboxStatusAnalysis
    {
        /// <summary>
        /// Determines the status <c>GearboxStatus</c> of a gearbox with respect to <c>totalUtilization</c>.
        /// See class <c>GearboxStatusAnalysis</c> for a description of the determination algorithm.
        /// </summary>
        /// <param name="totalUtilization">Utilization value, the status should be determined for as value between 100 and 0.</param>
        /// <returns></returns>
        public static GearboxStatus getStatusForTotalUtilization(double totalUtilization)
        {
            // Boundaries are inclusive on the Excessive side: exactly 100 and exactly 120 both
            // give Excessive, and 120.01 gives Overloaded.
            if (totalUtilization > 120)
            {
                return GearboxStatus.Overloaded;
            }
            else if (totalUtilization >= 100 && totalUtilization <= 120)
            {
                return GearboxStatus.Excessive;
            }
            else if (totalUtilization < 100 && totalUtilization >= 0)
            {
                return GearboxStatus.Acceptable;
            }
            else
            {
                // Reached for negative values and also for NaN, because every comparison with NaN
                // is false.
                return GearboxStatus.Error;
            }
        }

        /// <summary>
        /// Determines the thermal status <c>GearboxStatus</c> of a gearbox with respect to <c>thermalUtilization</c>.
        /// See class <c>GearboxStatusAnalysis</c> for a description of the determination algorithm.
        /// </summary>
        /// <param name="thermalUtilization">Utilization value, the status should be determined for as value between 100 and 0.</param>
        /// <returns></returns>
        public static GearboxStatus getStatusForThermalUtilization(double thermalUtilization)
        {
            // Same thresholds as the total utilization, applied to thermal utilization. For
            // example, 75 °C in a 90 °C oil gives about 83.3, which is Acceptable.
            if (thermalUtilization > 120)
            {
                return GearboxStatus.Overloaded;
            }
            else if (thermalUtilization >= 100 && thermalUtilization <= 120)
            {
                return GearboxStatus.Excessive;
            }
            else if (thermalUtilization >= 0 && thermalUtilization < 100)
            {
                return GearboxStatus.Acceptable;
            }
            else
            {
                return GearboxStatus.Error;
            }
        }

        /// <summary>
        /// Determines the mechanical status <c>GearboxStatus</c> of a gearbox with respect to <c>mechanicalUtilization</c>.
        /// See class <c>GearboxStatusAnalysis</c> for a description of the determination algorithm.
        /// </summary>
        /// <param name="mechanicalUtilization">Utilization value, the status should be determined for as value between 100 and 0.</param>
        /// <returns></returns>
        public static GearboxStatus getStatusForMechanicalUtilization(double mechanicalUtilization)
        {
            // Same thresholds applied to mechanical utilization, which is output torque as a
            // percentage of nominal torque.
            if (mechanicalUtilization > 120)
            {
                return GearboxStatus.Overloaded;
            }
            else if (mechanicalUtilization >= 100 && mechanicalUtilization <= 120)
            {
                return GearboxStatus.Excessive;
            }
            else if (mechanicalUtilization >= 0 && mechanicalUtilization < 100)
            {
                return GearboxStatus.Acceptable;
            }
            else
            {
                return GearboxStatus.Error;
            }
        }
    }
}
