/*
 * Reports whether any of the five max-parallel-motor flags is already set.
 * ValidateMaxParallelMotorsServoEquals uses it to skip its check once one is flagged.
 */
using Shared.Axis.DomainModel.GroupDrive;

namespace Shared.Axis.DomainServices.Validation.GroupDrive;

public static class GroupDriveValidationHelper
{
    public static bool IsAnyMaxParallelMotorsValidationTrue(GroupDriveLimitsValidationFlags prevResult)
    {
        if (prevResult.MaxParallelMotorsIsWarningOnlyError || prevResult.MaxParallelMotorsUfWarning || prevResult.MaxParallelMotorsVectorWarning || prevResult.MaxParallelMotorsServoEqualsWarning || prevResult.MaxParallelMotorsServoHigherWarning)
            return true;
        return false;
    }
}
