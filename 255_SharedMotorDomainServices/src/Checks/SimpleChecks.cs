/*
 * Pass or fail checks of a rotary or linear motor against its load: simple maximum torque and
 * speed limits, a thermal check of static load points at low work speed, a vector-control speed
 * limit test, and default VPM flags for the 410 and 820 inverter speed limits. Number comparisons
 * go through the Significance Double helpers rather than plain operators. The thermal checks
 * return Irrelevant with a null maximum when an input is missing, so a caller can tell an
 * unchecked case from an Error.
 */
using System.Linq;

using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.Checks
{
    public static class SimpleChecks
    {
        /// <summary>
        /// Torque and speed are judged separately; each is Ok when the load maximum is lower than
        /// or equal to the motor maximum, so a load of 50 against a motor limit of 50 passes.
        /// </summary>
        public static MotorLoadSimpleChecksStatus CheckMotorAgainstLoad(Input4MotorLoadSimpleChecks input)
        {
            var statusTorqueOfMotor = Double.IsLowerOrEqual(input.MaxTorqueLoadOnMotor, input.MaxTorqueMotor)
                ? ValidationResult.Ok : ValidationResult.Error;
            var statusSpeedOfMotor = Double.IsLowerOrEqual(input.MaxSpeedLoadOnMotor, input.MaxSpeedMotor)
                ? ValidationResult.Ok : ValidationResult.Error;
            return new MotorLoadSimpleChecksStatus(statusTorqueOfMotor, statusSpeedOfMotor);
        }

        /// <summary>
        /// A missing adjusted maximum torque becomes 0, so any positive load torque then gives
        /// Error for torque.
        /// </summary>
        public static MotorLoadSimpleChecksStatus PerformSimpleLoadChecks(SZDouble? adjustedDataMaxTorque,
            SZDouble productDataConstantPhysicalDataMaxSpeed, double loadStagesLoadOnMotorCompleteMaxTorque,
            double loadStagesLoadOnMotorCompleteMaxSpeed) =>
            CheckMotorAgainstLoad(new Input4MotorLoadSimpleChecks(
                adjustedDataMaxTorque ?? new SZDouble(0.0),
                productDataConstantPhysicalDataMaxSpeed,
                loadStagesLoadOnMotorCompleteMaxTorque,
                loadStagesLoadOnMotorCompleteMaxSpeed));

        public static (ValidationResult, double?) PerformThermalStaticTorqueCheck(
            AllLoadsAtStage? loads,
            MotorProductData productData,
            MotorDataAdjusted adjustedData)
        {
            // Fall back in case of some BIs are missing.
            if (loads == null) return (ValidationResult.Irrelevant, null);

            // Without operational data there is no thermal static speed, so the check is skipped
            // rather than failed.
            if (productData == null || !productData.IsOperationalDataAvailable) return (ValidationResult.Irrelevant, null);

            if (adjustedData == null) return (ValidationResult.Irrelevant, null);

            // Only load points at or below the motor's thermal static speed are checked, against
            // the derated thermal static torque.
            return CheckThermalStaticLoad(new InputForThermalStaticTorqueCheck(
                loads.GetStaticLoadPointsAtLowWorkSpeed(productData.OperationalData.StaticSpeedThermal),
                adjustedData.ThermalStaticTorqueDerated));
        }

        /// <summary>
        /// Thermal static load checks
        /// </summary>
        /// <returns></returns>
        public static (ValidationResult, double?) PerformThermalStaticForceCheck(
            AllLoadsAtStage? loads,
            LinearMotorProductData productData,
            LinearMotorDataAdjusted adjustedData)
        {
            // Fall back in case of some BIs are missing.
            if (loads == null) return (ValidationResult.Irrelevant, null);

            if (productData == null || !productData.IsOpDataAvailable) return (ValidationResult.Irrelevant, null);

            if (adjustedData == null) return (ValidationResult.Irrelevant, null);

            // The linear variant uses the thermal velocity and the derated static force, reusing
            // the torque-named input type.
            return CheckThermalStaticLoad(new InputForThermalStaticTorqueCheck(
                loads.GetStaticLoadPointsAtLowWorkSpeed((SZDouble?)(productData.OpData.V_0_Thermal)),
                adjustedData.ThermalStaticForceDerated));
        }

        public static (ValidationResult, double?) CheckThermalStaticLoad(InputForThermalStaticTorqueCheck? input)
        {
            if (input == null) return (ValidationResult.Irrelevant, null);

            if (!input.MotorStaticWorkLoadThermal.HasValue) return (ValidationResult.Irrelevant, null);

            // With no static load points there is nothing to compare, so the result is Irrelevant,
            // not Ok.
            if (!input.StaticLoadPoints.Any()) return (ValidationResult.Irrelevant, null);

            // The loop never stops early on an Error, so the returned maximum always covers every
            // load point.
            var staticLoadCheckStatus = ValidationResult.Ok;
            // Starting at 0 means the reported maximum is never negative. With points at Y 3 and 7
            // and a limit of 5, the result is Error with a maximum of 7.
            double maxStaticLoad = 0;
            foreach (CurvePoint2D loadPoint in input.StaticLoadPoints)
            {
                // The test is strict, so a point exactly at the thermal limit still passes.
                if (Double.IsLower(input.MotorStaticWorkLoadThermal.Value, loadPoint.Y))
                {
                    staticLoadCheckStatus = ValidationResult.Error;
                }

                if (Double.IsLower(maxStaticLoad, loadPoint.Y))
                {
                    maxStaticLoad = loadPoint.Y;
                }
            }

            return (staticLoadCheckStatus, maxStaticLoad);
        }

        /// <summary>
        /// Method to check whether motors with control mode vector are choosen.
        /// </summary>
        /// <returns></returns>
        public static bool IsSpeedLimitedDueToVectorControl(IAxisDataForMotors? axisDataForMotors, ControlMode? selectedControlMode)
        {
            // Without axis data, or when no motor series is limited for vector control, there is
            // no limit.
            if (axisDataForMotors == null || !axisDataForMotors.IsOneMotorSeriesLimitedForVectorControl())
            {
                return false;
            }
            return selectedControlMode is ControlMode.Vector or ControlMode.Vector_FW64;
        }

        /// <summary>
        /// Method to calculate the default VPM value based on the MaxSpeed load
        /// and category
        /// </summary>
        /// <param name="data"></param>
        /// <param name="MaxSpeed"></param>
        /// <returns></returns>
        public static DefaultVPM CalculateDefaultVPM(MotorOperationalData data, double MaxSpeed, IConverterDataProvider converterDataProvider)
        {
            var allowvpm = data.Allow_vpm;
            var maxSpeedInv_820 = data.MaxSpeedInv_820; // SZDouble
            var maxSpeedInv_410 = data.MaxSpeedInv_410; // SZDouble

            // If any one of the three values is missing, a default DefaultVPM comes back.
            if (!allowvpm.HasValue)
            {
                return new DefaultVPM();
            }
            if (!maxSpeedInv_820.HasValue)
            {
                return new DefaultVPM();
            }
            if (!maxSpeedInv_410.HasValue)
            {
                return new DefaultVPM();
            }

            // Both flags use the same load speed and allow flag, each against its own inverter
            // speed limit.
            return new DefaultVPM
            {
                VPM410 = CalculateDefaultVPM(allowvpm.Value, MaxSpeed, maxSpeedInv_410.Value),
                VPM820 = CalculateDefaultVPM(allowvpm.Value, MaxSpeed, maxSpeedInv_820.Value),
            };

        }

        /// <summary>
        /// True only when VPM is allowed and the load speed reaches the limit: 3000 against 2800
        /// gives true, while 2500 gives false.
        /// </summary>
        public static bool CalculateDefaultVPM(bool allowVPM, double MaxSpeed, SZDouble MaxSpeedInv) =>
                (Double.IsGreaterOrEqual(MaxSpeed, MaxSpeedInv)) && allowVPM;
    }
}
