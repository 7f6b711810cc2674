/*
 * Computes a field weakening factor for a motor by choosing a calculator that matches its motor
 * technology and letting that calculator do the work. The public method only forwards to the
 * chosen calculator, so a null calculator gives a null factor.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.FieldWeakeningCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    public static class MotorFieldWeakeningFactorCalculator
    {
        public static double? CalculateFieldWeakeningFactor(MotorProductData motorData, MotorDataAdjusted adjustedData, AllLoadsAtStage loadsOnMotor, double dcLinkVoltage)
        {
            return GetFieldWeakeningFactorCalculator(motorData, adjustedData, loadsOnMotor, dcLinkVoltage)?.CalculateFieldWeakeningFactor();
        }

        private static IFieldWeakeningFactorCalculator? GetFieldWeakeningFactorCalculator(MotorProductData productData, MotorDataAdjusted adjustedData, AllLoadsAtStage loadsOnMotor, double dcLinkVoltage)
        {
            if (productData.BasicData.MotorTechnology == MotorTechnology.Asynchronous)
            {
                return new FieldWeakeningFactorCalculator4Async(loadsOnMotor, adjustedData.RatedSpeedAdjusted);
            }
            else if (productData.BasicData.MotorTechnology == MotorTechnology.Reluctance)
            {
                return new FieldWeakeningFactorCalculator4Reluctance(loadsOnMotor, adjustedData.MotorCurvesAdjusted.VoltageLimitCurveWithoutSpeedLimitAccessor);
            }
            else if (productData.BasicData.MotorTechnology == MotorTechnology.Synchron)
            {
                return FieldWeakeningFactorCalculator4Sync.Create(loadsOnMotor, productData, adjustedData, dcLinkVoltage);
            }
            // Any technology other than asynchronous, reluctance or synchron lands here, so
            // CalculateFieldWeakeningFactor returns null instead of a factor. A null from the
            // synchron factory is handled the same way by the null-conditional call.
            return null;
        }
    }
}
