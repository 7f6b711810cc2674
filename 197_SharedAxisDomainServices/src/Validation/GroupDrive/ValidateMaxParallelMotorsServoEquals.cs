/*
 * Pipe stage that sets MaxParallelMotorsServoEqualsWarning. It only checks when the limits treat
 * the parallel count as a warning, the mounting is defined and relevant, and no max-parallel-motor
 * flag is set yet.
 */
using Shared.Axis.DomainModel.GroupDrive;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.Axis.DomainServices.Validation.GroupDrive;

public class ValidateMaxParallelMotorsServoEquals : 
    PipeBase<GroupDriveLimitsValidationPipeInput, GroupDriveLimitsValidationFlags>
{
    protected override GroupDriveLimitsValidationFlags HandleRequest(
      GroupDriveLimitsValidationPipeInput input,
      GroupDriveLimitsValidationFlags prevResult)
    {
        if (input == null || input.Limits == null || (!input.Limits.MaxParallelMotorsIsWarning || input.PortfolioFcMounting == PortfolioFcMounting.Irrelevant || (input.PortfolioFcMounting == PortfolioFcMounting.Undefined || GroupDriveValidationHelper.IsAnyMaxParallelMotorsValidationTrue(prevResult))))
            return prevResult;
        // The two conditions hold together only for a servo limit of 0 with a motor count above 0:
        // 2 motors set the flag, 0 motors do not.
        if (input.NumberOfMotors > input.Limits.MaxParallelMotorsServo && input.Limits.MaxParallelMotorsServo == 0)
            prevResult.MaxParallelMotorsServoEqualsWarning = true;
        return prevResult;
    }
}
