/*
 * Pipe stage that sets MaxParallelMotorsIsWarningOnlyError when the limits say that exceeding the
 * parallel motor count is not merely a warning. Null input, missing limits and an Undefined or
 * Irrelevant mounting skip the check and return the flags unchanged.
 */
using Shared.Axis.DomainModel.GroupDrive;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.Axis.DomainServices.Validation.GroupDrive;

public class ValidateMaxParallelMotorsIsWarningOnly : 
    PipeBase<GroupDriveLimitsValidationPipeInput, GroupDriveLimitsValidationFlags>
{
    protected override GroupDriveLimitsValidationFlags HandleRequest(GroupDriveLimitsValidationPipeInput input, GroupDriveLimitsValidationFlags prevResult)
    {
        if (input == null || input.Limits == null || (input.PortfolioFcMounting == PortfolioFcMounting.Irrelevant || input.PortfolioFcMounting == PortfolioFcMounting.Undefined))
            return prevResult;
        if (!input.Limits.MaxParallelMotorsIsWarning)
            prevResult.MaxParallelMotorsIsWarningOnlyError = true;
        return prevResult;
    }
}
