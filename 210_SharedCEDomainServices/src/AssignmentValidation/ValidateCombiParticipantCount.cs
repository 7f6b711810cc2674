/*
 * Counts how many distinct combis the assigned combi items belong to and flags an error when more
 * than one is involved.
 */
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation;

/// <summary>
/// Defines the <see cref="ValidateCombiParticipantCount" />
/// </summary>
public sealed class ValidateCombiParticipantCount : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
{
    private const int _maxCombiCount = 1;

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
            // Invalid input or a missing result yields null rather than the incoming result.
            return null;
        }

        // Items without a combi id are ignored and duplicates collapse, so items with ids X, X and
        // Y count as 2 and set the flag, while X and X count as 1.
        var combiCount =
            input.GetAssignedCombiItems()
                .Select(item => item.GetCombiId())
                .Where(id => !string.IsNullOrEmpty(id))
                .Distinct()
                .Count();

        prevResult.Flags.MaxCombiParticipantsExceededError = combiCount > _maxCombiCount;
        return prevResult;
    }
}
