using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Linq;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.GearedMotorOptimization
{
    /// <summary>
    /// Optimizer for 'servo' motors.
    /// Compares motor stallTorque and shaft height
    /// </summary>
    class ServoOptimizer : IGearedMotorOptimizer
    {
        public virtual List<MotorProductData> ApplyCommonCriteria(
            List<MotorProductData> motorList,
            MotorProductData selectedMotor,
            Shared.Motor.DomainModel.Enums.EfficiencyClass dimSpecEfficiencyClass)
        {
            List<MotorProductData> findAllFiltered = MotorOptimizerCommon.ApplyCommonCriteria(motorList, selectedMotor, dimSpecEfficiencyClass);

            // Unlike the non-servo filter, pole count is not compared here.
            return findAllFiltered.FindAll(delegate (MotorProductData m)
            {
                if (m.OperationalData.Connection == selectedMotor.OperationalData.Connection
                    && Compare.Double.IsEqual(m.OperationalData.WindingVoltage, selectedMotor.OperationalData.WindingVoltage))
                {
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Get bigger motor depending on ShaftHeight / Be careful: List of motors has to be cleared in previous step (use ApplyCommonCriteria) !
        /// </summary>
        /// <param name="possibleMotors"></param>
        /// <param name="selectedMotor"></param>
        /// <returns>bigger motor, if not found, null will be returned</returns>
        public MotorProductData GetBiggerMotor(List<MotorProductData> possibleMotors, MotorProductData selectedMotor)
        {
            MotorProductData selectedMotorNew = null;
            if (possibleMotors == null || selectedMotor == null)
            {
                return null;
            }


            // Steps by position in the sorted list rather than by a value comparison, so the
            // selected motor must itself be in the list for any result.
            List<MotorProductData> sortedMotors = SortMotors(possibleMotors).ToList();

            // FindIndex uses Equals; if the selected motor is not in the list the index is -1 and
            // null is returned.
            int posNow = sortedMotors.FindIndex(m => m.Equals(selectedMotor));
            // The last position has no bigger neighbour, so null is returned there.
            if (posNow >= 0 && posNow < sortedMotors.Count - 1)
            {
                selectedMotorNew = sortedMotors[posNow + 1];
            }

            return selectedMotorNew;
        }

        /// <summary>
        /// Get smaller motor depending on ShaftHeight
        /// </summary>
        /// <param name="possibleMotors"></param>
        /// <param name="selectedMotor"></param>
        /// <returns>smaller motor, if not found null</returns>
        public MotorProductData GetSmallerMotor(List<MotorProductData> possibleMotors, MotorProductData selectedMotor)
        {
            MotorProductData selectedMotorNew = null;

            if (possibleMotors == null || selectedMotor == null)
            {
                return null;
            }

            List<MotorProductData> sortedMotors = SortMotors(possibleMotors).ToList();
            int posNow = sortedMotors.FindIndex(m => m.Equals(selectedMotor));

            // Position 0 is the smallest motor and -1 means not found; both return null.
            if (posNow > 0)
            {
                selectedMotorNew = sortedMotors[posNow - 1];
            }

            return selectedMotorNew;
        }

        private IOrderedEnumerable<MotorProductData> SortMotors(List<MotorProductData> motors)
        {
            // Order is shaft height, then stall torque, then inertia class, then rated speed; a
            // missing stall torque is null and sorts before any value. Neighbours in this order
            // define bigger and smaller.
            return motors.OrderBy(m => m.BasicData.ShaftHeight.Value)
                .ThenBy(m => m.OperationalData.StallTorque?.Value)
                .ThenBy(m => m.BasicData.InertiaClass)
                .ThenBy(m => m.OperationalData.RatedSpeed.Value);
        }
    }
}
