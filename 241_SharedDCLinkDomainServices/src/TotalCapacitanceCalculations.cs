/*
 * Sums the motor, line and braking module capacitances into three separate totals and packs them
 * into one result. Nothing is combined across module kinds.
 */
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainModel;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Linq;

namespace Shared.DCLink.DomainServices
{
    /// <summary>
    /// Calculations for total capacitance.
    /// </summary>
    public static class TotalCapacitanceCalculations
    {
        /// <summary>
        /// Calculates capacitance values.
        /// </summary>
        public static CalculatedTotalCapacitanceValues CalculateTotalCapacitanceValues(
            IEnumerable<double> motorModuleCapacitances,
            IEnumerable<double> lineModuleCapacitances,
            IEnumerable<double> brakingModuleCapacitances)
        {
            // Each sequence is summed on its own, and an empty sequence gives 0. For example, a DC
            // link without braking modules gets a braking total of 0.
            double totalMotorModuleCapacitance = motorModuleCapacitances.Sum();
            double totalLineModuleCapacitance = lineModuleCapacitances.Sum();
            double totalBrakingModuleCapacitance = brakingModuleCapacitances.Sum();

            return new CalculatedTotalCapacitanceValues(
                totalMotorModuleCapacitance,
                totalLineModuleCapacitance,
                totalBrakingModuleCapacitance);
        }
    }
}
