/*
 * Motor filter for the extra-low-voltage brushless solution: it keeps the inherited servo ordering
 * for bigger and smaller motors but narrows candidates only by the shared criteria.
 */
using Shared.Motor.DomainModel.ProductData;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.GearedMotorOptimization
{
    /// <summary>
    /// Optimizer for elevation products
    /// </summary>
    class ElvOptimizer : ServoOptimizer
    {
        public override List<MotorProductData> ApplyCommonCriteria(
            List<MotorProductData> motorList,
            MotorProductData selectedMotor,
            Shared.Motor.DomainModel.Enums.EfficiencyClass dimSpecEfficiencyClass)
        {
            // Unlike the servo base, connection and winding voltage are not compared.
            return MotorOptimizerCommon.ApplyCommonCriteria(motorList, selectedMotor, dimSpecEfficiencyClass);
        }
    }
}
