/*
 * String constants for stored motor-module results: validation states, derating, pulse
 * frequencies, adjusted ratings and currents. Most values end in "_MoMo", so ValidationState here
 * does not collide with the ValidationState of the line-module or control-unit classes.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Converter;

public static class MotorModuleStoragePropertyNames
{
    public const string ValidationState = "ValidationState_MoMo";
    public const string ValidationDimensioningState = "ValidationDimensioningState_MoMo";
    public const string DeratingFactors = "DeratingFactors_MoMo";
    /// <summary>
    /// The pulse-frequency keys, with the actual value, the available list, and the min and max
    /// four lines down, are all suffixed "_MoMo". That suffix separates them from the "_FreqConv"
    /// and "Combi" keys.
    /// </summary>
    public const string ActualPulseFrequency = "ActualPulseFrequency_MoMo";
    public const string AvailablePulseFrequencies = "AvailablePulseFrequencies_MoMo";
    public const string AdjustedRatedPower = "AdjustedRatedPower_MoMo";
    public const string AdjustedMaxCurrent = "AdjustedMaxCurrent_MoMo";
    public const string AdjustedMaxRegenerativeCurrent = "AdjustedMaxRegenerativeCurrent_MoMo";
    public const string AdjustedRatedCurrent = "AdjustedRatedCurrent_MoMo";
    public const string ContinuousCurrent = "ContinuousCurrent_MoMo";
    public const string MinPulseFrequency = "MinPulseFrequency_MoMo";
    public const string MaxPulseFrequency = "MaxPulseFrequency_MoMo";
    /// <summary>
    /// There is no suffix here, so the key is just "OperatingAt0HzError". The frequency-converter
    /// counterpart is the different key "FreqConvOperatingAt0HzError".
    /// </summary>
    public const string OperatingAt0HzError = "OperatingAt0HzError";
    public const string MotorReactorNecessityWarning = "MotorReactorNecessityWarning_MoMo";
}
