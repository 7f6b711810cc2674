using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation;

/// <summary>
/// Defines the <see cref="ValidateCombiSupport" />
/// </summary>
public sealed class ValidateCombiSupport : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
{
    /// <summary>
    /// The HandleRequest
    /// </summary>
    /// <param name="input">The input<see cref="AssignmentValidationPipeInput" /></param>
    /// <param name="prevResult">The prevResult<see cref="AssignmentValidationData" /></param>
    /// <returns>The result<see cref="AssignmentValidationData" /></returns>
    protected override AssignmentValidationData HandleRequest(AssignmentValidationPipeInput input, AssignmentValidationData prevResult)
    {
        if (!input.IsValid() || prevResult == null)
        {
            return prevResult;
        }

        // The error is raised only when combi is unsupported and at least one combi item is
        // assigned; an empty assignment never fails.
        var result = !input.IsCombiSupported && input.GetAssignedCombiItems().Any();

        prevResult.Flags.CombiNotSupportedError = result;
        return prevResult;
    }
}
