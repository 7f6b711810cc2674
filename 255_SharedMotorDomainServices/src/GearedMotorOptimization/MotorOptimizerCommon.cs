/*
 * Shared first-stage filter called by the non-servo, servo and extra-low-voltage optimizers: it
 * keeps motors that match the selected motor's series, technology and cooling method, and, for
 * each energy-class system the dimensioning class reports, the same efficiency class in that
 * system. Each optimizer then narrows this result with its own criteria.
 */
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.Enums;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.GearedMotorOptimization
{
    /// <summary>
    /// Provide common methods for all gearedMotorOptimizers
    /// </summary>
    internal static class MotorOptimizerCommon
    {
        /// <summary>
        /// Filter a motor list with criteria shown below.
        /// </summary>
        /// <param name="motorList">possiblemotors</param>
        /// <param name="selectedMotor">selectedMotorgeared motor</param>
        /// <returns>filtered motors as list</returns>
        public static List<MotorProductData> ApplyCommonCriteria(
            List<MotorProductData> motorList,
            MotorProductData selectedMotor,
            EfficiencyClass dimSpecEfficiencyClass)
        {
            // FindAll builds a new list and leaves motorList untouched; a selected motor that is
            // in motorList matches itself and stays in the result, which the servo index lookup
            // needs.
            return motorList.FindAll(delegate (MotorProductData m)
            {
                // An efficiency class is compared only when the spec's class reports that system;
                // otherwise the short-circuited clause is true, so the other systems' classes are
                // ignored.
                if (m.BasicData.SeriesName == selectedMotor.BasicData.SeriesName
                    && (!dimSpecEfficiencyClass.IsEnergyClassSystemEu() || m.OperationalData.EfficiencyClassEu == selectedMotor.OperationalData.EfficiencyClassEu)
                    && (!dimSpecEfficiencyClass.IsEnergyClassSystemUs() || m.OperationalData.EfficiencyClassUs == selectedMotor.OperationalData.EfficiencyClassUs)
                    && (!dimSpecEfficiencyClass.IsEnergyClassSystemChina() || m.OperationalData.EfficiencyClassChina == selectedMotor.OperationalData.EfficiencyClassChina)
                    && m.BasicData.MotorTechnology == selectedMotor.BasicData.MotorTechnology
                    && m.BasicData.CoolingMethod == selectedMotor.BasicData.CoolingMethod)
                {
                    return true;
                }

                return false;
            });
        }
    }
}
