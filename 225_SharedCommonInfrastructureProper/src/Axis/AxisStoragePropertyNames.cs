/*
 * String constants for stored axis results: validation states and results, calculated DC link
 * values, group-drive limits and warnings, and pulse-frequency data for a combination. Validation
 * entries come in pairs of a state key and a result key, but the pairs use different key styles.
 * Some end in "_VS" or "_VR", some end in "_ValidationState" or "_ValidationResult", and some
 * start with "ValidationState_". Two keys have the same values as constants in
 * AxisGraphPropertyNames.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Axis;

public static class AxisStoragePropertyNames
{
    public const string AxisIsFilteredInOverview = "Axis_IsFilteredInOverview";
    /// <summary>
    /// This short-suffix pair is separate from the MotorFreqConvConfigCombinations pair below,
    /// whose keys are spelled out in full. The two pairs never address the same entry.
    /// </summary>
    public const string MotorFreqConvCombiValidationState = "MotorFreqConvCombi_VS";
    public const string MotorFreqConvCombiValidationResult = "MotorFreqConvCombi_VR";

    public const string LastPortfolioModificationDate = "LastPortfolioModificationDate";
    /// <summary>
    /// Shares its value with AxisGraphPropertyNames.MotorGearboxCombinations, and the next line
    /// shares its value with that class's MotorFreqConvCombinations.
    /// </summary>
    public const string MotorGearboxCombinations = "MotorGearboxCombinations";
    public const string MotorFreqConvCombinations = "MotorFreqConvCombinations";
    public const string MotorFreqConvConfigCombinationsValidationState = "MotorFreqConvConfigCombinations_ValidationState";
    public const string MotorFreqConvConfigCombinationsValidationResult = "MotorFreqConvConfigCombinations_ValidationResult";
    /// <summary>
    /// For the calculated DC link voltage, the result and state keys put the "ValidationResult_" or
    /// "ValidationState_" word in front. The value itself is stored under the plain key two lines
    /// down.
    /// </summary>
    public const string ValidationResult_CalculatedDcLinkVoltage = "ValidationResult_CalculatedDcLinkVoltage";
    public const string ValidationState_CalculatedDcLinkVoltage = "ValidationState_CalculatedDcLinkVoltage";
    public const string CalculatedDcLinkVoltage = "CalculatedDcLinkVoltage";
    /// <summary>
    /// The key is "MinTempUnderVoltage", without the "Calculated" word from the constant name.
    /// </summary>
    public const string CalculatedMinTempUnderVoltage = "MinTempUnderVoltage";
    public const string CalculateMinDcLinkUnderVoltage = "CalculateMinDcLinkUnderVoltage";

    public const string ValidationState_GroupDrive = "ValidationState_GroupDrive";

    /// <summary>
    /// There is one limit key for each control-mode name, Uf, Vector and Servo. The warning keys
    /// below follow the same three-way split, and Servo has separate warnings for higher and equal.
    /// </summary>
    public const string MaxNumberParallelMotorsUf = "MaxNumberParallelMotorsUf";
    public const string MaxNumberParallelMotorsVector = "MaxNumberParallelMotorsVector";
    public const string MaxNumberParallelMotorsServo = "MaxNumberParallelMotorsServo";
    public const string GroupDriveValidationAgainstPortfolioSettingsError = "GroupDriveValidationAgainstPortfolioSettingsError";
    public const string MaxParallelMotorsIsWarningOnlyError = "MaxParallelMotorsIsWarningOnlyError";
    public const string MaxParallelMotorsServoHigherWarning = "MaxParallelMotorsServoHigherWarning";
    public const string MaxParallelMotorsServoEqualsWarning = "MaxParallelMotorsServoEqualsWarning";
    public const string MaxParallelMotorsVectorWarning = "MaxParallelMotorsVectorWarning";
    public const string MaxParallelMotorsUfWarning = "MaxParallelMotorsUfWarning";

    /// <summary>
    /// In these values the Result or State word comes first and "SelectedControlMode" comes last,
    /// the reverse of the constant names.
    /// </summary>
    public const string ControlModesValidationResult = "ValidationResult_SelectedControlMode";
    public const string ControlModesValidationState = "ValidationState_SelectedControlMode";

    /// <summary>
    /// The key is "GearboxIsDifferent", which differs from the constant name.
    /// </summary>
    public const string MainSubGearboxesIsDifferent = "GearboxIsDifferent";

    /// <summary>
    /// These Combi keys carry a "Combi" prefix, so they differ from the per-module pulse-frequency
    /// keys such as MotorModuleStoragePropertyNames.ActualPulseFrequency.
    /// </summary>
    public const string CombiActualPulseFrequency = "CombiActualPulseFrequency";
    public const string CombiAdjustedRatedPower = "CombiAdjustedRatedPower";
    public const string CombiAvailablePulseFrequencies = "CombiAvailablePulseFrequencies";
    public const string CombiPulseFrequencyValidationResult = "CombiPulseFrequencyValidationResult";
    public const string CombiMinPulseFrequency = "CombiMinPulseFrequency";
    public const string CombiMaxPulseFrequency = "CombiMaxPulseFrequency";
}
