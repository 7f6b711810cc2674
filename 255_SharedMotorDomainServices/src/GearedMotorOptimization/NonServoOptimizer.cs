using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Linq;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.GearedMotorOptimization
{
    /// <summary>
    /// Optimizer for 'standard' motors.
    /// Compares nameplate power and shaft height
    /// </summary>
    public class NonServoOptimizer : IGearedMotorOptimizer
    {
        /// <summary>
        /// Filter a motor list with criteria shown below
        /// </summary>
        /// <param name="motorList">possiblemotors</param>
        /// <param name="selectedMotor">selected motor</param>
        /// <returns>filtered motors as list</returns>
        public List<MotorProductData> ApplyCommonCriteria(
            List<MotorProductData> motorList,
            MotorProductData selectedMotor,
            EfficiencyClass dimSpecEfficiencyClass)
        {
            // Narrows the shared criteria further to the same pole count, connection and winding
            // voltage, so stepping never changes speed class or supply.
            List<MotorProductData> findAllFiltered = MotorOptimizerCommon.ApplyCommonCriteria(motorList, selectedMotor, dimSpecEfficiencyClass);

            return findAllFiltered.FindAll(delegate (MotorProductData m)
            {
                if (m.BasicData.NumberOfPoles == selectedMotor.BasicData.NumberOfPoles
                    && m.OperationalData.Connection == selectedMotor.OperationalData.Connection
                    && Compare.Double.IsEqual(m.OperationalData.WindingVoltage, selectedMotor.OperationalData.WindingVoltage))
                {
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Get next smaller motor depending on RatedPower and ShaftHeight / Be careful:  -List of motors has to be cleared in previous step (use ApplyCommonCriteria) !
        /// </summary>
        /// <param name="possibleMotors"></param>
        /// <param name="selectedMotor"></param>
        /// <returns>next smaller motor as MotorProductData</returns>
        public MotorProductData GetSmallerMotor(List<MotorProductData> possibleMotors, MotorProductData selectedMotor)
        {
            if (possibleMotors == null || selectedMotor == null)
            {
                return null;
            }

            return possibleMotors.FindAll(delegate (MotorProductData m)
            {
                // Strictly lower rated power only; motors with equal power but a different shaft
                // height are never returned as smaller.
                if (Compare.Double.IsLower(m.OperationalData.RatedPower, selectedMotor.OperationalData.RatedPower))
                {
                    return true;
                }

                return false;
            })
                .OrderByDescending(m => m.OperationalData.RatedPower.Value)
                .ThenBy(m => m.BasicData.ShaftHeight.Value)
                .FirstOrDefault();
        }

        /// <summary>
        /// Get bigger motor depending on RatedPower (or ShaftHeight if same RatedPower is provided) / Be careful:  -List of motors has to be cleared in previous step (use ApplyCommonCriteria) !
        /// </summary>
        /// <param name="possibleMotors"></param>
        /// <param name="selectedMotor"></param>
        /// <returns>bigger motor as MotorProductData</returns>
        public MotorProductData GetBiggerMotor(List<MotorProductData> possibleMotors, MotorProductData selectedMotor)
        {
            if (possibleMotors == null || selectedMotor == null)
            {
                return null;
            }

            return possibleMotors.FindAll(delegate (MotorProductData m)
             {
                 // Strictly greater rated power only, so equal-power variants are skipped.
                 if (Compare.Double.IsGreater(m.OperationalData.RatedPower, selectedMotor.OperationalData.RatedPower))
                 {
                     return true;
                 }

                 return false;
             })
                .OrderBy(m => m.OperationalData.RatedPower.Value)
                .ThenBy(m => m.BasicData.ShaftHeight.Value)
                .FirstOrDefault();
        }
    }
}
