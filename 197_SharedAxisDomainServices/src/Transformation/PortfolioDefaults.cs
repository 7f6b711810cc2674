/*
 * Overwrites a portfolio selection with fixed starting values for either a low-voltage or an
 * extra-low-voltage supply. Both methods work in place on the given object and do nothing when it
 * is null. The extra-low-voltage method sets many more fields, such as line module, brake, safety,
 * motion control, altitude, explosion protection and certificates. The low-voltage method leaves
 * those fields as the caller had them, so the result depends on what the object already held. In
 * both methods, the control mode is derived from the motor solution after that solution has been
 * assigned.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel.Commons.Axis;

namespace Shared.Axis.DomainServices.Transformation
{
    /// <summary>
    /// Class with predefined default portfolio parts for specific portfolio per target usage.
    /// </summary>
    public static class PortfolioDefaults
    {
        /// <summary>
        /// Sets default values in <see cref="PortfolioSelectionData"/> for Low Voltage.
        /// </summary>
        public static void SetDefaultForLowVoltage([NotNull] PortfolioSelectionData? data)
        {
            // A null selection is ignored instead of raising an exception.
            if (data == null)
            {
                return;
            }

            data.SupplySystemVoltageLevel = SupplySystemVoltageLevel.LowVoltage;
            data.CountryId = "Europe";
            data.StandardVoltageOfSupplySystem = new SZDouble(400, 3);
            data.ShortTermFluctoationEnabled = false;
            data.PermanentlyDivergentSupplyVoltage = new SZDouble(400, 3);
            data.Phases = 3;
            data.Frequency = 50;
            data.AxisDriveType = AxisDriveType.SingleAxis;
            data.Installation = PortfolioInstallation.CentralCabinetMounted;
            data.MotorSolution = MotorSolution.Servo;
            // This must come after the MotorSolution assignment on the line above. If the two were
            // swapped, the default control mode would be taken from the caller's previous motor
            // solution.
            data.ControlMode = MotorSolutionExtensions.GetDefaultControlMode(data.MotorSolution);
            // A new, empty gearbox portfolio replaces any gearbox selection the object already
            // had.
            data.Gearbox = new GearboxPortfolio();
            data.FieldBus = TechnologyFieldbus.Any;
            // Low voltage sets only the temperatures from the environment group. Altitude and its
            // combined flag keep the caller's values.
            data.IsAmbientTemperatureCombined = true;
            data.Temperature4Motor = 40;
            data.Temperature4FrequencyConverter = 40;
        }

        /// <summary>
        /// Sets default values in <see cref="PortfolioSelectionData"/> for Extra Low Voltage.
        /// </summary>
        public static void SetDefaultForExtraLowVoltage([NotNull] PortfolioSelectionData? data)
        {
            if (data == null)
            {
                return;
            }

            data.SupplySystemVoltageLevel = SupplySystemVoltageLevel.ExtraLowVoltage;
            data.CountryId = "Europe";
            data.StandardVoltageOfSupplySystem = new SZDouble(24, 3);
            data.ShortTermFluctoationEnabled = false;
            data.PermanentlyDivergentSupplyVoltage = new SZDouble(24, 3);
            // The phase count and frequency are both 0 here, whereas low voltage uses 3 phases and
            // 50.
            data.Phases = 0;
            data.Frequency = 0;
            data.AxisDriveType = AxisDriveType.ExtraLowVoltageExternalAxis;
            data.Installation = PortfolioInstallation.CentralCabinetMounted;
            data.MotorSolution = MotorSolution.ExtraLowVoltageBrushless;
            // This has the same ordering rule as the low-voltage method: MotorSolution must
            // already hold the extra-low-voltage value.
            data.ControlMode = MotorSolutionExtensions.GetDefaultControlMode(data.MotorSolution);
            data.Gearbox = new GearboxPortfolio();
            data.LineModule = LineModule.Irrelevant;
            data.FieldBus = TechnologyFieldbus.Any;
            data.RegenerativeBrake = TechnologyRegenerativeBrake.Any;
            data.SafetyFunctions = SafetyFunctions.None;
            data.MotionControl = TechnologyMotionControl.Any;
            data.SpeedControlMode = TechnologySpeedControlMode.Any;
            // Motor and converter altitude and temperature are set to equal values, which matches
            // both combined flags being set to true below.
            data.Altitude4Motor = 1000;
            data.Altitude4FrequencyConverter = 1000;
            data.Temperature4Motor = 25;
            data.Temperature4FrequencyConverter = 25;
            data.IsAmbientTemperatureCombined = true;
            data.IsInstallationAltitudeCombined = true;
            data.ExplosionProtectionGas = ExplosionProtectionGasPortfolio.None;
            data.ExplosionProtectionDust = ExplosionProtectionDustPortfolio.None;
            data.ProductCertificates = ProductCertificates.None;
        }

    }
}
