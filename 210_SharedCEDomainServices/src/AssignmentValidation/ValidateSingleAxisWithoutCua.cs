/*
 * Raises an error when a single-axis drive has no CUA, writing the result into the validation data
 * that is passed through the pipeline.
 */
using System.Linq;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation
{
    /// <summary>
    /// Validates whether all single axes have a drive (channel unused)
    /// Requirements:
    /// - AssignmentValidationPipeInput.AssignedAxes must be set to non-empty
    /// </summary>
    public sealed class ValidateSingleAxisWithoutCua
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

            // Only axes whose drive type is single axis are considered, so other drive types never
            // trigger the error whatever HasCua says; the flag is reset to false when no axis
            // matches.
            prevResult.Flags.SingleAxisWithoutCUAError =
                input.AssignedAxes.Any(x => x.AxisDriveType.IsSingleAxis() && !x.HasCua);

            return prevResult;
        }
    }
}
