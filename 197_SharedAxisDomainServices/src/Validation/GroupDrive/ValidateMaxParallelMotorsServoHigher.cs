/*
 * Pipeline step that raises the servo warning when the number of motors exceeds the servo
 * parallel-motor limit. It writes into the flags object it receives and returns that same object.
 * It skips the check when limits are missing, warnings are disabled, or mounting is Common or
 * HighOverload. It also skips when an earlier pipe has already set any max-parallel-motors flag.
 */
using Shared.Axis.DomainModel.GroupDrive;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.Axis.DomainServices.Validation.GroupDrive;

/// <summary>
/// Represents a validation pipe which verifies, if the number of motors <see cref="GroupDriveLimitsValidationPipeInput.NumberOfMotors"/>
/// exceeds servo limit stored in <see cref="GroupDriveLimits.MaxParallelMotorsServo"/>.
/// </summary>
public class ValidateMaxParallelMotorsServoHigher : PipeBase<GroupDriveLimitsValidationPipeInput, GroupDriveLimitsValidationFlags>
{
    /// <inheritdoc />
    protected override GroupDriveLimitsValidationFlags HandleRequest(GroupDriveLimitsValidationPipeInput input, GroupDriveLimitsValidationFlags prevResult)
    {
        // Because the check stops once any max-parallel-motors flag is set, the order of pipes
        // decides which of these warnings is reported.
        if (input?.Limits == null ||
            !input.Limits.MaxParallelMotorsIsWarning ||
            input.PortfolioFcMounting == PortfolioFcMounting.Common ||
            input.PortfolioFcMounting == PortfolioFcMounting.HighOverload ||
            GroupDriveValidationHelper.IsAnyMaxParallelMotorsValidationTrue(prevResult))
        {
            return prevResult;
        }

        // A servo limit of 0 or less disables this check. For example, 4 motors with a limit of 3
        // sets the warning, but 4 motors with a limit of 0 does not.
        if (input.NumberOfMotors > input.Limits.MaxParallelMotorsServo && input.Limits.MaxParallelMotorsServo > 0)
        {
            prevResult.MaxParallelMotorsServoHigherWarning = true;
        }

        return prevResult;
    }
}
