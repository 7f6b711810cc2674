/*
 * Pipe stage that flags a conflict with the portfolio settings when the converter mounting is
 * Undefined or Irrelevant. It only sets the flag and never clears it, and it returns the received
 * flags object as is for null input.
 */
using Shared.Axis.DomainModel.GroupDrive;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.Axis.DomainServices.Validation.GroupDrive;

public class ValidateAgainstPortfolioSettings : 
    PipeBase<GroupDriveLimitsValidationPipeInput, GroupDriveLimitsValidationFlags>
{
    protected override GroupDriveLimitsValidationFlags HandleRequest(
      GroupDriveLimitsValidationPipeInput input,
      GroupDriveLimitsValidationFlags prevResult)
    {
        if (input == null)
            return prevResult;
        if (input.PortfolioFcMounting == PortfolioFcMounting.Undefined || input.PortfolioFcMounting == PortfolioFcMounting.Irrelevant)
            prevResult.GroupDriveValidationAgainstPortfolioSettingsError = true;
        return prevResult;
    }
}
