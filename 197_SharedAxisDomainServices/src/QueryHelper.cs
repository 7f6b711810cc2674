/*
 * Translates the portfolio selection into the query values used for motor and frequency converter
 * lookups. Both builders copy most fields one to one and share GetCorrectControleMode, so both
 * queries see the same remapped speed control mode. The motor query also derives a supply system
 * enum and a DC link voltage through DcLinkVoltageCalculator. The converter query turns the line
 * module into a short text code.
 */
using Shared.Axis.DomainModel.PortfolioSelection.QueryObjects;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainServices;

public static class QueryHelper
{
    public static MotorQueryValues GetMotorQueryValues(
      PortfolioSelectionData portfolioSelectionData)
    {
        ArgumentNullException.ThrowIfNull(portfolioSelectionData, nameof(portfolioSelectionData));
        // The cast truncates the standard voltage to an int before the supply system is looked up
        // from voltage, phases and frequency.
        StandardSupplySystem systemEnumFromValues = StandardSupplySystemExtensions.GetStandardSupplySystemEnumFromValues((int)portfolioSelectionData.StandardVoltageOfSupplySystem.Value, portfolioSelectionData.Phases, portfolioSelectionData.Frequency);
        return new MotorQueryValues()
        {
            MotorPortfolio = portfolioSelectionData.MotorSolution,
            GearboxPortfolio = portfolioSelectionData.Gearbox,
            ExplosionProtectionGasPortfolio = portfolioSelectionData.ExplosionProtectionGas,
            ExplosionProtectionDustPortfolio = portfolioSelectionData.ExplosionProtectionDust,
            PortfolioSpeedControl = GetCorrectControleMode(portfolioSelectionData),
            AmbientTemperature4Motor = portfolioSelectionData.Temperature4Motor,
            InstallationAltitude4Motor = portfolioSelectionData.Altitude4Motor,
            Certificates = portfolioSelectionData.ProductCertificates,
            Installation = portfolioSelectionData.Installation,
            Mounting = portfolioSelectionData.Mounting,
            SupplySystem = systemEnumFromValues,
            CalculatedDcLinkVoltage = GetDcLinkVoltage(portfolioSelectionData),
            IsPartOfIntegrated = portfolioSelectionData.AxisDriveType == AxisDriveType.ExtraLowVoltageIntegratedAxis,
            SafetyActualValueSensing = portfolioSelectionData.SelectedSafetyActualValueSensing,
            SafetyIntegrityLevel = portfolioSelectionData.SelectedSafetyIntegrityLevel
        };
    }

    /// <summary>
    /// NaN from the calculator becomes null, for example for a single-axis drive or a voltage
    /// outside 380 to 690. Other values are truncated, so 1.35 × 415 = 560.25 yields 560.
    /// </summary>
    private static int? GetDcLinkVoltage(PortfolioSelectionData portfolio)
    {
        double dcLinkVoltage = new DcLinkVoltageCalculator(portfolio.StandardVoltageOfSupplySystem.Value, portfolio.PermanentlyDivergentSupplyVoltage.Value).CalculateDcLinkVoltage(portfolio.AxisDriveType, portfolio.LineModule, portfolio.AlmRegulationMode);
        return !double.IsNaN(dcLinkVoltage) ? new int?((int)dcLinkVoltage) : new int?();
    }

    /// <summary>
    /// No explicit null check runs here, so a null argument fails with NullReferenceException when
    /// LineModule is read.
    /// </summary>
    public static FrequencyConverterQueryValues GetFrequencyConverterQueryValues(
      PortfolioSelectionData portfolioSelectionData)
    {
        string lineModule;
        // A value outside the four listed cases throws InvalidOperationException before any query
        // values are built.
        switch (portfolioSelectionData.LineModule)
        {
            case LineModule.Active:
                lineModule = "ALM";
                break;
            case LineModule.Smart:
                lineModule = "SLM";
                break;
            case LineModule.Basic:
                lineModule = "BLM";
                break;
            case LineModule.Irrelevant:
                lineModule = "Irrelevant";
                break;
            default:
                throw new InvalidOperationException("LineModule has invalid state");
        }
        // LowestSupplyVoltage uses Convert.ToInt32, which rounds to the nearest integer with
        // halves to even, so 402.5 gives 402. The motor path's cast truncates instead.
        return new FrequencyConverterQueryValues()
        {
            SafetyFunctions = portfolioSelectionData.SafetyFunctions,
            SafetyActualValueSensing = portfolioSelectionData.SelectedSafetyActualValueSensing,
            SafetyIntegrityLevel = portfolioSelectionData.SelectedSafetyIntegrityLevel,
            FieldBus = portfolioSelectionData.FieldBus,
            Installation = portfolioSelectionData.Installation,
            MotionControl = portfolioSelectionData.MotionControl,
            NumericalControlType = portfolioSelectionData.NumericalControlType,
            RegenerativeBrake = portfolioSelectionData.RegenerativeBrake,
            SpeedControl = GetCorrectControleMode(portfolioSelectionData),
            MainsPhases = portfolioSelectionData.Phases,
            LowestSupplyVoltage = Convert.ToInt32(portfolioSelectionData.PermanentlyDivergentSupplyVoltage.Value),
            AmbientTemperature = portfolioSelectionData.Temperature4FrequencyConverter,
            InstallationAltitude = portfolioSelectionData.Altitude4FrequencyConverter,
            Certificates = portfolioSelectionData.ProductCertificates,
            Mounting = portfolioSelectionData.Mounting,
            AxisDriveType = portfolioSelectionData.AxisDriveType,
            LineModule = lineModule
        };
    }

    private static TechnologySpeedControlMode GetCorrectControleMode(
      PortfolioSelectionData data)
    {
        MotorSolution motorSolution = data.MotorSolution;
        TechnologySpeedControlMode speedControlMode = data.SpeedControlMode;
        // Only the servo-with-encoder mode is remapped. Mains motor at converter, converter duty
        // motor and spindle compact get the vector variant, and every other solution gets plain
        // speed control with encoder; all other modes pass through unchanged.
        if (speedControlMode == TechnologySpeedControlMode.SpeedControlWithEncoderServo)
        {
            switch (motorSolution)
            {
                case MotorSolution.MainsMotorAtConverter:
                case MotorSolution.ConverterDutyMotor:
                case MotorSolution.SpindleCompact:
                    speedControlMode = TechnologySpeedControlMode.SpeedControlWithEncoderVector;
                    break;
                default:
                    speedControlMode = TechnologySpeedControlMode.SpeedControlWithEncoder;
                    break;
            }
        }
        return speedControlMode;
    }
}
