/*
 * Holds the key strings for the mechanical system validation result and its validation state.
 */
namespace Shared.Common.Infrastructure.PropertyNames.MechanicalSystem;

public static class MechanicalSystemStoragePropertyNames
{
    public const string ValidateMechanicalSystemResult = "ValidateMechanicalSystemResult";
    public const string ValidateMechanicalSystemState = "ValidateMechanicalSystemState";                
}
