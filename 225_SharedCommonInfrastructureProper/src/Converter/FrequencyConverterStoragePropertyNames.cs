/*
 * String constants for stored frequency-converter results. Validation keys start with
 * "ValFreqConv_", and derived values end in "_FreqConv", which mirrors the "_MoMo" keys of
 * MotorModuleStoragePropertyNames so the two never collide.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Converter;

public static class FrequencyConverterStoragePropertyNames
{
    public const string ValidateFreqConvValidationState = "ValFreqConv_VS";
    public const string ValidateFreqConvDimensioningState = "ValFreqConv_DimState";
    public const string ValidateFreqConvAdjustedRatedCurrent = "ValFreqConv_AdjRatedCurrent";
    public const string ValidateFreqConvNotSupportedControlModes = "ValFreqConv_NotSupportedControlModes";
    /// <summary>
    /// No "_FreqConv" suffix. The key is the full constant name.
    /// </summary>
    public const string FreqConvOperatingAt0HzError = "FreqConvOperatingAt0HzError";
    public const string ValidateAuxCurrentConsumptionValidationState = "ValAuxCurrentConsumption_VS";
    /// <summary>
    /// The acknowledge flags use an "AckFlag_" prefix. The new-options flag on the next lines is
    /// stored under a much shorter key than its constant name.
    /// </summary>
    public const string AckFlagEncoderCableMissing = "AckFlag_EncoderCableMissing";
    public const string AckFlagBrakeCableMissing = "AckFlag_BrakeCableMissing";
    public const string AcknowledgeFlag4NewOptionsThatWereNotVisitedByTheUserYet = "FreqConvAcknowledgeFlag4NewOptions";
    public const string ContinuousCurrent = "ContinuousCurrent_FreqConv";
    /// <summary>
    /// The plain value "DeratingFactors" has no suffix, unlike
    /// MotorModuleStoragePropertyNames.DeratingFactors, which is "DeratingFactors_MoMo".
    /// </summary>
    public const string DeratingFactors = "DeratingFactors";
    public const string ActualPulseFrequency = "ActualPulseFrequency_FreqConv";
    public const string AvailablePulseFrequencies = "AvailablePulseFrequencies_FreqConv";
    public const string AdjustedRatedPower = "AdjustedRatedPower_FreqConv";
    public const string AdjustedMaxCurrent = "AdjustedMaxCurrent_FreqConv";
    public const string AdjustedMaxRegenerativeCurrent = "AdjustedMaxRegenerativeCurrent_FreqConv";
    public const string MotorReactorNecessityWarning = "MotorReactorNecessityWarning_FreqConv";
}
