/*
 * String constants for stored DC link results: validated axes, power data, arrangement checks,
 * power suitability, braking resistor, 24 V and capacitance checks, plus specific error and
 * warning flags. Most checks use a ValidationState and ValidationResult key pair, and some add a
 * third key for values or details.
 */
namespace Shared.Common.Infrastructure.PropertyNames.DcLink;

public static class DcLinkStoragePropertyNames
{
    public const string DCLinkValidatedAxes = "DCLinkValidatedAxes";
    public const string DCLinkValidationResult = "DCLinkValidationResult";
    public const string DCLinkValidationState = "DCLinkValidationState";
    /// <summary>
    /// The power data is stored under CalculatedPowerData, and this pair holds only the
    /// calculation's result and state.
    /// </summary>
    public const string CalculatePowerDataValidationResult = "CalculatePowerDataValidationResult";
    public const string CalculatePowerDataValidationState = "CalculatePowerDataValidationState";
    public const string CalculatedPowerData = "CalculatedPowerData";
    /// <summary>
    /// The arrangement has a state key here, a dimension result, the arrangement itself and its
    /// validation values. Of the four, only the state key has a DCLink prefix.
    /// </summary>
    public const string DCLinkArrangementValidationState = "DCLinkArrangementValidationState";
    public const string ArrangementDimensionValidationResult = "ArrangementDimensionValidationResult";
    public const string Arrangement = "Arrangement";
    public const string ArrangementValidationValues = "ArrangementValidationValues";
    public const string ClearancePositionError = "ClearancePositionError";
    public const string InvalidInstallationError = "InvalidInstallationError";
    public const string BridgesPackCountWarning = "BridgesPackCountWarning";
    /// <summary>
    /// The power-suitability check uses four keys, a state, a result, the values, and a separate
    /// values-validation key.
    /// </summary>
    public const string DcLinkPowerSuitabilityValidationState = "DcLinkPowerSuitabilityValidationState";
    public const string DcLinkPowerSuitabilityValidationResult = "DcLinkPowerSuitabilityValidationResult";
    public const string DcLinkPowerSuitabilityValues = "DcLinkPowerSuitabilityValues";
    public const string DcLinkPowerSuitabilityValuesValidation = "DcLinkPowerSuitabilityValuesValidation";
    public const string DcLinkBrakingResistorValidationState = "DcLinkBrakingResistorValidationState";
    public const string DcLinkBrakingResistorValidationResult = "DcLinkBrakingResistorValidationResult";
    public const string DcLinkBrakingResistorValidation = "DcLinkBrakingResistorValidation";
    /// <summary>
    /// The capacitance calculation has a state key and two outputs, one for the totals and one per
    /// axis. The capacitance check further down has its own state and result pair.
    /// </summary>
    public const string CalculateTotalCapacitanceValidationState = "CalculateTotalCapacitanceValidationState";
    public const string CalculatedTotalCapacitanceValues = "CalculatedTotalCapacitanceValues";
    public const string CalculatedCapacitanceByAxis = "CalculatedCapacitanceByAxis";
    public const string DcLink24VValidationState = "DcLink24VValidationState";
    public const string DcLink24VValidationResult = "DcLink24VValidationResult";
    public const string DcLinkCapacitanceValidation = "DcLinkCapacitanceValidation";
    public const string DcLinkCapacitanceValidationState = "DcLinkCapacitanceValidationState";
    public const string DcLinkCapacitanceValidationResult = "DcLinkCapacitanceValidationResult";
    public const string ExcessCapacitorModulesError = "ExcessCapacitorModulesError";
    /// <summary>
    /// The value ends in "Rule", unlike the constant name and unlike IncompatibleMotorModuleError
    /// on the next line.
    /// </summary>
    public const string IncompatibleLineModuleError = "IncompatibleLineModuleErrorRule";
    public const string IncompatibleMotorModuleError = "IncompatibleMotorModuleError";
    public const string InsufficientDcLinkCapacitanceError = "InsufficientDcLinkCapacitanceError";
}
