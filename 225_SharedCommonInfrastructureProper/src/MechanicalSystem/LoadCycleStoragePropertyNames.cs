/*
 * Key strings for load cycle validation state and result, the last valid discretized cycle and the
 * brake acknowledgement flag.
 */
namespace Shared.Common.Infrastructure.PropertyNames.MechanicalSystem;

public static class LoadCycleStoragePropertyNames
{
    /// <summary>
    /// The literals here differ from the constant names, for example KeyLoadCycleValidationState
    /// holds FreeMechanicalSystemValidationState. Match keys by value, not by constant name.
    /// </summary>
    public const string KeyLoadCycleValidationState = "FreeMechanicalSystemValidationState";
    public const string KeyLoadCycleValidationResult = "FreeMechanicalSystemValidationResult";

    public const string LastValidDiscretizedLoadCycle = "LoadCycleLastValidDiscretized";
    public const string AcknowledgeFlag4BrakeIsExistsInLoadCycle = "LoadCycleAcknowledgeFlag4Brake";
}
