/*
 * String constants for stored line-module results. Most values end in "_LM", which keeps them
 * apart from the "_MoMo" keys with the same front parts.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Converter;

public static class LineModuleStoragePropertyNames
{
    public const string ValidationState = "ValidationState_LM";
    public const string ValidationDimensioningState = "ValidationDimensioningState_LM";
    public const string ValidationEffectivePowerCableLength = "ValidationEffectivePowerCableLength_LM";
    public const string ValidationMaxParallelConnection = "ValidationMaxParallelConnection_LM";
    /// <summary>
    /// Unlike its neighbours, this key has no "_LM" suffix. It is the bare constant name.
    /// </summary>
    public const string IsNumberOfParallelConnectionSupported = "IsNumberOfParallelConnectionSupported";
    public const string ValidationAssignedAxisIds = "ValidationAssignedAxisIds_LM";
    public const string ExpansionMotorModuleMaxAxesCount = "ExpansionMotorModuleMaxAxesCount_LM";
    /// <summary>
    /// The axis-validation state and result are a pair, and both end in "_LM".
    /// </summary>
    public const string AxisValidationValidationState = "AxisValidationValidationState_LM";
    public const string AxisValidationValidationResult = "AxisValidationValidationResult_LM";
}
