/*
 * String constants for stored control-unit results: error and warning flags, licence checks,
 * per-axis validation pairs and cross-control-unit checks. Most values equal their constant names.
 * The ValidationState value adds a "ControlUnit" prefix, so it stays apart from the
 * ValidationState constants of the control-electronics, line-module and motor-module classes.
 * Because the keys are const strings, changing one only reaches other assemblies once they are
 * rebuilt.
 */
namespace Shared.Common.Infrastructure.PropertyNames.ControlUnit;

public static class ControlUnitStoragePropertyNames
{
    /// <summary>
    /// These error keys, like the others in this class, use the constant name as the key, with the
    /// same capitalisation.
    /// </summary>
    public const string VectorXORServoError = "VectorXORServoError";
    public const string MixedModeWithXxlowError = "MixedModeWithXxlowError";
    public const string MaxLineModuleCountExceededError = "MaxLineModuleCountExceededError";

    /// <summary>
    /// This key is a plain "Utilization" with no ControlUnit prefix, so it is the same string as
    /// any other "Utilization" key.
    /// </summary>
    public const string Utilization = "Utilization";

    public const string HasPerformanceLicence = "HasPerformanceLicence";
    public const string DmmPerformanceCombinationError = "DmmPerformanceCombinationError";
    public const string NotDriveCliqCompatibleLineModuleError = "NotDriveCliqCompatibleLineModuleError";
    public const string SingleAxisWithoutCUAError = "SingleAxisWithoutCUAError";
    public const string OutOfScopeError = "OutOfScopeError";
    public const string CombiNotSupportedError = "CombiNotSupportedError";
    public const string MaxCombiParticipantsExceededError = "MaxCombiParticipantsExceededError";
    public const string MaxHighPerformanceAxisPerCUExceededError = "MaxHighPerformanceAxisPerCUExceededError";
    public const string CombiExpansionPulseFrequencyLimitError = "CombiExpansionPulseFrequencyLimitError";
    public const string MaxEncoderCountError = "MaxEncoderCountError";
    public const string Combi828DMaxDQHubCountExceededError = "Combi828DMaxDQHubCountExceededError";
    public const string ParallelLineModuleSinumerikSupportError = "ParallelLineModuleSinumerikSupportError";
    /// <summary>
    /// These "Values" keys are separate from the "Error" keys. AssignmentValidationValues and
    /// CoupledDrivesValidationValues are different keys from the error flags above them.
    /// </summary>
    public const string AssignmentValidationValues = "AssignmentValidationValues";
    public const string CoupledDrivesValidationValues = "CoupledDrivesValidationValues";
    public const string ControlModeValidationError = "ControlModeValidationError";
    public const string InvalidTerminalModuleError = "InvalidTerminalModuleError";
    public const string Unsupported828dCombiTerminalModuleError = "Unsupported828dCombiTerminalModuleError";
    public const string TerminalModuleValidationValues = "TerminalModuleValidationValues";
    /// <summary>
    /// Of the three licence keys, the first two end in "Error" and the last ends in "Warning".
    /// </summary>
    public const string NoSufficientExtendedLicenceError = "NoSufficientExtendedLicenceError";
    public const string NoSufficientAdvancedLicenceError = "NoSufficientAdvancedLicenceError";
    public const string MoreThanSufficientLicenceWarning = "MoreThanSufficientLicenceWarning";

    /// <summary>
    /// The "ControlUnit" prefix in the value is what keeps it apart from
    /// ControlElectronicsStoragePropertyNames.ValidationState, which is
    /// "ControlElectronicsValidationState".
    /// </summary>
    public const string ValidationState = "ControlUnitValidationState";
    public const string AxisDriveTypeValidationState = "AxisDriveTypeValidationState";
    public const string AxisControlModeValidationResult = "AxisControlModeValidationResult";
    public const string AxisControlModeValidationState = "AxisControlModeValidationState";
    public const string SafetyLicenceValidationState = "SafetyLicenceValidationState";
    public const string AxisFrequencyLimitValidationState = "AxisFrequencyLimitValidationState";
    public const string AxisFrequencyLimitValidationResult = "AxisFrequencyLimitValidationResult";
    /// <summary>
    /// The cross-control-unit keys come in a set of three, state, result and values, unlike the
    /// two-key state and result pairs above.
    /// </summary>
    public const string CrossControlUnitValidationState = "CrossControlUnitValidationState";
    public const string CrossControlUnitValidationResult = "CrossControlUnitValidationResult";
    public const string CrossControlUnitValidationValues = "CrossControlUnitValidationValues";
    /// <summary>
    /// These combination and coupling errors follow the same naming style as the errors at the top
    /// of the class, with the value equal to the name.
    /// </summary>
    public const string CombiSeparatedError = "CombiSeparatedError";
    public const string Combi828DMomoSeparatedError = "Combi828DMomoSeparatedError";
    public const string CombiMixedOtherAxesWith828DError = "CombiMixedOtherAxesWith828DError";
    public const string CoupledDrivesCountLimitWarning = "CoupledDrivesCountLimitWarning";
    public const string GantryUnsupportedAxisTypeError = "GantryUnsupportedAxisTypeError";
    public const string IncompatibleConverterError = "IncompatibleConverterError";
}
