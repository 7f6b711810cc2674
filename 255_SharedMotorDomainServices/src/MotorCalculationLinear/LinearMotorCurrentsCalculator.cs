/*
 * Computes motor currents for the loads at a linear motor stage by delegating to
 * CurrentCalculator4Linear with the DC link voltage. CalculateMotorCurrentsWithCourse does the
 * work. It takes the load cycle when it has segments, otherwise the load characteristics, and
 * handles the electrical braking ramp separately. It then packs the load currents, braking current
 * and current course into one result. CalculateMotorCurrents returns only the load part of that
 * result, and CalculateMotorCurrent handles a single load point.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.MotorCalculationLinear
{
    public static class LinearMotorCurrentsCalculator
    {
        public static MotorCurrentsForLoads? CalculateMotorCurrents(bool currentCalcAllowed, IMotorOrDriveSystemVoltageData motorVoltageData, AllLoadsAtStage loadsOnMotor,
            LinearMotorProductData motorProductData, LinearMotorDataAdjusted adjustedData, IMotorCurveDataContent motorCurveDataContent)
        {
            return CalculateMotorCurrentsWithCourse(currentCalcAllowed, motorVoltageData, loadsOnMotor, motorProductData, adjustedData, motorCurveDataContent)?.CurrentsForLoads;
        }

        public static MotorCurrentsForLoadsWithCourse? CalculateMotorCurrentsWithCourse(bool currentCalcAllowed, IMotorOrDriveSystemVoltageData motorVoltageData,
            AllLoadsAtStage loadsOnMotor, LinearMotorProductData motorProductData, LinearMotorDataAdjusted adjustedData, IMotorCurveDataContent motorCurveDataContent)
        {
            // Missing loads or voltage data give a result whose three parts are all null, not a
            // null result. The wrapper above then yields a null CurrentsForLoads.
            if (loadsOnMotor == null || motorVoltageData == null)
            {
                return new MotorCurrentsForLoadsWithCourse(null, null, null);
            }
            MotorCurrentsForLoadWithCourse? motorCurrentsForLoadWithCourse = null;
            // A segmented load cycle takes precedence over load characteristics. Only this path
            // also passes the motor terminal voltage and produces a current course.
            if (loadsOnMotor.HasLoadCycleWithSegments())
            {
                motorCurrentsForLoadWithCourse = CurrentCalculator4Linear.CalculateCurrents(currentCalcAllowed, motorVoltageData.DcLinkVoltage, motorVoltageData.MotorTerminalVoltage, loadsOnMotor.LoadCycleAtStage!, motorProductData);
            }
            else if (loadsOnMotor.LoadCharacteristics != null)
            {
                // The characteristics path yields no course, so its currents are wrapped with a
                // null course.
                motorCurrentsForLoadWithCourse = new MotorCurrentsForLoadWithCourse(CurrentCalculator4Linear.CalculateCurrents(currentCalcAllowed, motorVoltageData.DcLinkVoltage, loadsOnMotor.LoadCharacteristics, motorProductData), null);
            }

            // Braking current is computed whichever load path ran, and currentCalcAllowed is not
            // passed to it. It stays null when there is no braking ramp.
            double? currentsElectricalBraking = null;
            if (loadsOnMotor.ElectricalBrakingRamp != null)
            {
                currentsElectricalBraking = CurrentCalculator4Linear.CalculateCurrents(
                    motorVoltageData.DcLinkVoltage, loadsOnMotor.ElectricalBrakingRamp, motorProductData);
            }
            // If neither a segmented cycle nor characteristics exist, the load currents and course
            // are null, while the braking current can still be set.
            return new MotorCurrentsForLoadsWithCourse(motorCurrentsForLoadWithCourse?.CurrentsForLoad, currentsElectricalBraking, motorCurrentsForLoadWithCourse?.CurrentCourse);
        }
        public static double? CalculateMotorCurrent(IMotorOrDriveSystemVoltageData motorVoltageData, CurvePoint2D loadPoint,
            LinearMotorProductData motorProductData, IMotorCurveDataContent motorCurveDataContent)
        {
            // Unlike the other two methods, this one throws on null voltage data instead of
            // returning a null result.
            ArgumentNullException.ThrowIfNull(motorVoltageData, nameof(motorVoltageData));
            return CurrentCalculator4Linear.CalculateCurrent(motorVoltageData.DcLinkVoltage, loadPoint, motorProductData);
        }
    }
}
