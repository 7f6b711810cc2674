/*
 * Flags an error when more than one assigned line module of known construction type is present.
 */
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation;

/// <summary>
/// Defines the <see cref="ValidateLineModuleCount" />
/// </summary>
public sealed class ValidateLineModuleCount : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
{
    private const int _maxLineModuleCount = 1;

    /// <summary>
    /// The HandleRequest
    /// </summary>
    /// <param name="input">The input<see cref="AssignmentValidationPipeInput" /></param>
    /// <param name="prevResult">The prevResult<see cref="AssignmentValidationData" /></param>
    /// <returns>The result<see cref="AssignmentValidationData" /></returns>
    protected override AssignmentValidationData HandleRequest(AssignmentValidationPipeInput input,
        AssignmentValidationData prevResult)
    {
        if (!input.IsValid() || prevResult == null)
        {
            // Invalid input or a missing result is returned unchanged, leaving the flag as it was.
            return prevResult;
        }

        // Modules with TypeOfConstruction Unknown are not counted, so one known module plus any
        // number of Unknown ones gives a count of 1 and no error, while two known modules set the
        // flag.
        var lineModuleCountExceeded = input.AssignedLineModules
            .Count(x => x.TypeOfConstruction != TypeOfConstruction.Unknown) > _maxLineModuleCount;

        prevResult.Flags.MaxLineModuleCountExceededError = lineModuleCountExceeded;
        return prevResult;
    }
}
