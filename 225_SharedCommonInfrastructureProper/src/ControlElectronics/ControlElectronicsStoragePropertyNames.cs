/*
 * Stores the control-electronics validation state and result under keys prefixed
 * "ControlElectronics", which keeps them apart from other classes' ValidationState constants.
 */
namespace Shared.Common.Infrastructure.PropertyNames.ControlElectronics;

public static class ControlElectronicsStoragePropertyNames
{
    public const string ValidationState = "ControlElectronicsValidationState";
    public const string ValidationResult = "ControlElectronicsValidationResult";
}
