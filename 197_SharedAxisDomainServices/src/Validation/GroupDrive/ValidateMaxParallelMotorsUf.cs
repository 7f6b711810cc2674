/*
 * Pipeline step that raises the UF warning when the number of motors exceeds the UF parallel-motor
 * limit. The flags object it receives is updated and returned. It uses the same skip conditions as
 * the other max-parallel-motors pipes.
 */
using Shared.Axis.DomainModel.GroupDrive;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.Axis.DomainServices.Validation.GroupDrive;

/// <summary>
/// Represents a validation pipe which verifies, if the number of motors <see cref="GroupDriveLimitsValidationPipeInput.NumberOfMotors"/>
/// exceeds UF limit stored in <see cref="GroupDriveLimits.MaxParallelMotorsUf"/>.
/// </summary>
public class ValidateMaxParallelMotorsUf : PipeBase<GroupDriveLimitsValidationPipeInput, GroupDriveLimitsValidationFlags>
{
    /// <inheritdoc />
    protected override GroupDriveLimitsValidationFlags HandleRequest(GroupDriveLimitsValidationPipeInput input, GroupDriveLimitsValidationFlags prevResult)
    {
        // The check is skipped when limits are missing, warnings are off, or mounting is Common or
        // HighOverload. It is also skipped when an earlier pipe has already set a
        // max-parallel-motors flag, so only the first such warning is raised.
        if (input?.Limits == null ||
            !input.Limits.MaxParallelMotorsIsWarning ||
            input.PortfolioFcMounting == PortfolioFcMounting.Common ||
            input.PortfolioFcMounting == PortfolioFcMounting.HighOverload ||
            GroupDriveValidationHelper.IsAnyMaxParallelMotorsValidationTrue(prevResult))
        {
            return prevResult;
        }

        // There is no lower bound on the limit. With a limit of 0, any motor count of 1 or more
        // sets the warning, while 3 motors against a limit of 3 do not.
        if (input.NumberOfMotors > input.Limits.MaxParallelMotorsUf)
        {
            prevResult.MaxParallelMotorsUfWarning = true;
        }

        return prevResult;
    }
}
