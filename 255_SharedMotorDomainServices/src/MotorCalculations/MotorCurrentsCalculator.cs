using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    public static class MotorCurrentsCalculator
    {
        /// <summary>
        /// Calculates the currents given the <paramref name="loadsOnMotor"/>.
        /// </summary>
        /// <param name="currentCalcAllowed">Is current calculation allowed or is the maximum motor force exceeded.
        /// In this case the <see cref="MotorCurrentsForLoad"/> type will get the <see cref="ValidationResult.Irrelevant"/> status (not checked).</param>
        /// <param name="terminalVoltage">Voltage at the terminals of the motor (e.g. from the inverter)</param>
        /// <param name="dcLinkVoltage">The maximum measured DC voltage of the frequency converter (necessary for feedback calculation)</param>
        /// <param name="loadsOnMotor">The loads used for motor dimensioning</param>
        /// <param name="motorProductData">The data of the motor.</param>
        /// <param name="adjustedData">The motor data adjusted after material selection.</param>
        /// <param name="currentsMap">The currents map. May be empty or null.</param>
        /// <param name="systemicStallCurrent">Current value for the start effect (if speed and torque is zero) for the ASM_VC, ASM_SCC and ASM_SCE-Module</param>
        /// <returns>
        /// The currents with maximum motor and maximum motor + MCC current at the loads with maximum speed.
        /// </returns>
        public static MotorCurrentsForLoads CalculateMotorCurrents(bool currentCalcAllowed, double terminalVoltage, double? dcLinkVoltage, AllLoadsAtStage loadsOnMotor, MotorProductData motorProductData, MotorDataAdjusted adjustedData, List<CurrentPointInCurrentMap> currentsMap, SZDouble? systemicStallCurrent)
        {
            return CalculateMotorCurrentsWithCourse(currentCalcAllowed, terminalVoltage, dcLinkVoltage, loadsOnMotor, motorProductData, adjustedData, currentsMap, systemicStallCurrent).CurrentsForLoads;
        }

        /// <summary>
        /// Same as CalculateMotorCurrents but also returns the braking current and the current
        /// course of a segmented load cycle.
        /// </summary>
        public static MotorCurrentsForLoadsWithCourse CalculateMotorCurrentsWithCourse(bool currentCalcAllowed, double terminalVoltage, double? dcLinkVoltage, AllLoadsAtStage loadsOnMotor, MotorProductData motorProductData, MotorDataAdjusted adjustedData, List<CurrentPointInCurrentMap> currentsMap, SZDouble? systemicStallCurrent)
        {
            // A null load set yields an empty result with no currents, braking value or course,
            // rather than an exception.
            if (loadsOnMotor is null)
            {
                return new MotorCurrentsForLoadsWithCourse(null, null, null);
            }

            MotorCurrentsForLoadWithCourse? currentsForLoads = null;

            // A segmented load cycle takes precedence over load characteristics; only the cycle
            // path produces a current course.
            if (loadsOnMotor.HasLoadCycleWithSegments())
            {
                currentsForLoads = CurrentCalculator.CalculateCurrents(currentCalcAllowed, dcLinkVoltage, terminalVoltage, loadsOnMotor.LoadCycleAtStage!, motorProductData, adjustedData, currentsMap, systemicStallCurrent);
            }
            else if (loadsOnMotor.LoadCharacteristics is not null)
            {
                // Load characteristics give no course, so the course part is left null.
                var curr = CurrentCalculator.CalculateCurrents(currentCalcAllowed, dcLinkVoltage, terminalVoltage, loadsOnMotor.LoadCharacteristics, motorProductData, adjustedData, currentsMap, systemicStallCurrent);
                currentsForLoads = new MotorCurrentsForLoadWithCourse(curr, null);
            }

            // Braking current stays null when no electrical braking ramp is given, and it is
            // computed even when current calculation is not allowed.
            double? braking = null;

            if (loadsOnMotor.ElectricalBrakingRamp is not null)
            {
                braking = CurrentCalculator.CalculateCurrents(dcLinkVoltage, terminalVoltage, loadsOnMotor.ElectricalBrakingRamp, motorProductData, adjustedData, currentsMap);
            }

            // When current calculation is not allowed, only the stall current is kept and the
            // result is marked Irrelevant (not checked); the braking value and the course are dropped.
            if (!currentCalcAllowed)
            {
                return new MotorCurrentsForLoadsWithCourse(new MotorCurrentsForLoad(null, null, null, currentsForLoads?.CurrentsForLoad.MotorStallCurrent, ValidationResult.Irrelevant), null, null);
            }

            return new MotorCurrentsForLoadsWithCourse(currentsForLoads?.CurrentsForLoad, braking, currentsForLoads?.CurrentCourse);
        }
    }
}
