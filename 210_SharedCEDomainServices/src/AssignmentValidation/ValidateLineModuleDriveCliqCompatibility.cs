/*
 * Sets the line-module DriveCliq error flag on the shared validation result when any assigned line
 * module is not DriveCliq compatible, as one step of the assignment validation pipeline.
 */
using System.Linq;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation
{
    /// <summary>
    /// Validates whether line modules are DriveClique compatible <br />
    /// Requirements:
    /// - AssignmentValidationPipeInput.AssignedLineModules must be set to non-empty <br />
    /// </summary>
    public sealed class ValidateLineModuleDriveCliqCompatibility
        : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
    {
        protected override AssignmentValidationData HandleRequest(
            AssignmentValidationPipeInput input,
            AssignmentValidationData prevResult)
        {
            if (!input.IsValid() || prevResult == null)
            {
                return prevResult;
            }

            // The flag is overwritten rather than combined with its old value, so a stale true is
            // cleared, and an empty module list gives false.
            prevResult.Flags.NotDriveCliqCompatibleLineModuleError = input.AssignedLineModules.Any(lm => !lm.IsDriveCliqCompatible);

            return prevResult;
        }
    }
}
