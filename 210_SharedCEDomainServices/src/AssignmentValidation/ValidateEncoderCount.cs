/*
 * Compares the total encoder count reported by the injected providers against the smaller of the
 * two CPU limits in EncoderData, and writes the error flag, the count and the limit onto the
 * result.
 */
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.CE.DomainServices.AssignmentValidation;

/// <summary>
/// Defines the <see cref="ValidateEncoderCount" />
/// </summary>
public sealed class ValidateEncoderCount : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
{
    private readonly IEnumerable<IEncoderProviderForCu> _encoderProviders;

    /// <summary>
    /// Initializes a new instance of the <see cref="ValidateEncoderCount" /> class.
    /// </summary>
    /// <param name="encoderProviders">encoderprovider</param>
    public ValidateEncoderCount(IEnumerable<IEncoderProviderForCu> encoderProviders)
    {
        _encoderProviders = encoderProviders;
    }

    /// <summary>
    /// Sets error true when max encoder assigned are exceeded
    /// </summary>
    /// <param name="input">input</param>
    /// <param name="prevResult">prevResult</param>
    /// <returns>AssignmentValidationData</returns>
    protected override AssignmentValidationData HandleRequest(AssignmentValidationPipeInput input, AssignmentValidationData prevResult)
    {
        if (!input.IsValid() || prevResult == null)
        {
            return prevResult;
        }

        var (encoderValidationFailed, actualEncoderCount, maximumEncoderCount) = Validate(input.EncoderData);

        prevResult.Flags.MaxEncoderCountError = encoderValidationFailed;
        // The count is left null when no axes are assigned, while the flag and limit are still
        // written.
        prevResult.Values.EncoderCount = input.AssignedAxes.Any() ? actualEncoderCount : null;
        prevResult.Values.EncoderCountLimit = maximumEncoderCount;
        return prevResult;
    }

    private (bool ValidationFailed, int ActualEncoderCount, int MaximumCount) Validate(MaxEncoderCounts encoderData)
    {
        // The actual count comes from the providers rather than from input, so it reflects
        // whatever they report when this step runs.
        var actualEncoderCount = _encoderProviders.Sum(x => x.EncoderCount);
        // Missing EncoderData gives a limit of 0, so any encoder fails; with EncoderCount 12 and
        // EncoderCountDQ 8 the limit is 8, and a provider sum of 9 sets the flag.
        var maximumEncoderCount = Math.Min(encoderData?.EncoderCount ?? 0, encoderData?.EncoderCountDQ ?? 0);
        return (actualEncoderCount > maximumEncoderCount, actualEncoderCount, maximumEncoderCount);
    }
}
