/*
 * Key strings for the validation state, results and validated values of discretized load,
 * electrical brake, load characteristic, radial force and load cycle dimensioning data. Several of
 * these items have both a state key and a result key, and load characteristic also has separate
 * validated and last valid keys.
 */
namespace Shared.Common.Infrastructure.PropertyNames.MechanicalSystem;

public static class LoadGroupStoragePropertyNames
{
    /// <summary>
    /// Some literals contain underscores that the constant names drop, such as
    /// ValidationState_DiscretizedLoad, so the literal is the key and not the name.
    /// </summary>
    public const string ValidationStateDiscretizedLoad = "ValidationState_DiscretizedLoad";
    public const string ElectricalBrakeValidationResult = "ElectricalBrakeValidationResult";
    public const string ElectricalBrakeValidationState = "ElectricalBrakeValidationState";
    public const string ElectricalBrakeValidationResultForData = "ElectricalBrakeValidationResultForData";
    public const string LoadCharacteristicValidationResult = "LoadCharacteristicValidationResult";
    public const string LastValidLoadCharacteristic = "LastValidLoadCharacteristic";
    public const string ValidatedLoadCharacteristic = "ValidatedLoadCharacteristic";
    public const string LoadCharacteristicValidationState = "LoadCharacteristicValidationState";
    public const string ValidationResultRadialForce = "ValidationResult_RadialForce";
    public const string ValidationStateRadialForce = "ValidationState_RadialForce";
    public const string CalculatedRadialForce = "CalculatedRadialForce";
    /// <summary>
    /// Here the literal orders its words differently from the name:
    /// ValidationState_LoadCycle4Dimensioning.
    /// </summary>
    public const string LoadCycle4DimensioningValidationState = "ValidationState_LoadCycle4Dimensioning";
    public const string ValidatedLoadCycle4Dimensioning = "Validated_LoadCycle4Dimensioning";
}
