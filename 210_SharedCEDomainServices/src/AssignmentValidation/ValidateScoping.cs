/*
 * Raises the out-of-scope error when any assigned axis or line module is marked outside the
 * control unit's scope, updating the validation result shared along the pipeline.
 */
using System.Linq;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation
{
    /// <summary>
    /// Validates whether all used components fall in scope
    /// Requirements:
    /// - AssignmentValidationPipeInput.AssignedAxes must be set to non-empty
    /// </summary>
    public sealed class ValidateScoping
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

            // Covers both axes and line modules; because || short-circuits, line modules are
            // scanned only when no axis is out of scope, and two empty lists give false.
            var hasAxisOutOfScopeError =
                input.AssignedAxes.Any(x => x.IsOutOfControlUnitScope)
                || input.AssignedLineModules.Any(x => x.IsOutOfControlUnitScope);

            prevResult.Flags.OutOfScopeError = hasAxisOutOfScopeError;

            return prevResult;
        }
    }
}
