/*
 * Flags a pulse-frequency error when an expansion combi slot is in use and any assigned axis
 * exceeds the CPU's expansion pulse-frequency limit, and records that limit whenever the input is
 * valid.
 */
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation;

/// <summary>
/// Defines the <see cref="ValidateCombiExpansionPulseFrequencyLimit" />
/// </summary>
public sealed class ValidateCombiExpansionPulseFrequencyLimit : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
{
    protected override AssignmentValidationData HandleRequest(AssignmentValidationPipeInput input, AssignmentValidationData prevResult)
    {
        if (!input.IsValid() || prevResult == null)
        {
            // Unlike the steps that pass prevResult back, invalid input or a missing result here
            // yields null.
            return null;
        }

        // Without an expansion slot the flag keeps whatever value it already had; the frequency
        // check covers every assigned axis, not only expansion ones.
        if (input.AssignedAxes.Any(x => x.CombiSlotType?.IsExpansion() ?? false))
        {
            var anyAxisExceedsPulseFrequencyLimit =
                input.AssignedAxes
                    .Any(x => x.SelectedPulseFrequency > input.CombiExpansionPulseFrequencyLimit);

            prevResult.Flags.CombiExpansionPulseFrequencyLimitError = anyAxisExceedsPulseFrequencyLimit;
        }

        prevResult.Values.PulseFrequencyLimitFromCpu = input.CombiExpansionPulseFrequencyLimit;

        return prevResult;
    }
}
