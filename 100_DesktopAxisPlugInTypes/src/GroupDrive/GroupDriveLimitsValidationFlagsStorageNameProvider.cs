/*
 * Supplies the fixed names of the six group drive validation flags used for storage; GetNames
 * returns the same static sequence on every call.
 */
using Shared.Common.DomainModel.Commons;

namespace Desktop.Axis.PlugIn.Types.GroupDrive;

public class GroupDriveLimitsValidationFlagsStorageNameProvider : IValidationFlagsStorageNameProvider
{
    public static readonly IEnumerable<string> ValidationNames = ["GroupDriveValidationAgainstPortfolioSettingsError", "MaxParallelMotorsIsWarningOnlyError", "MaxParallelMotorsServoHigherWarning", "MaxParallelMotorsServoEqualsWarning", "MaxParallelMotorsVectorWarning", "MaxParallelMotorsUfWarning"];

    public IEnumerable<string> GetNames()
    {
        return ValidationNames;
    }
}
