/*
 * Checks each assigned axis that is linked to a partner axis and flags an error when both axes of
 * the pair run in Servo mode with a denied pair of performance levels. The denied set lists every
 * pairing of High with Low or Medium, in both orders.
 */
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation;

public sealed class ValidateDmmPerformanceCombination : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
{
    /// <summary>
    /// Because both orders are listed, the check is symmetric; same-level pairs and Low with Medium
    /// are allowed.
    /// </summary>
    private readonly IEnumerable<(PerformanceLevel FirstPerformanceLevel, PerformanceLevel SecondPerformanceLevel)> _deniedCombinations = new HashSet<(PerformanceLevel FirstPerformanceLevel, PerformanceLevel SecondPerformanceLevel)>
    {
        (PerformanceLevel.High, PerformanceLevel.Low),
        (PerformanceLevel.High, PerformanceLevel.Medium),
        (PerformanceLevel.Low, PerformanceLevel.High),
        (PerformanceLevel.Medium, PerformanceLevel.High),
    };

    protected override AssignmentValidationData HandleRequest(AssignmentValidationPipeInput input, AssignmentValidationData prevResult)
    {
        if (!input.IsValid() || prevResult == null)
        {
            return prevResult;
        }

        foreach (var container in input.AssignedAxes)
        {
            if (!string.IsNullOrEmpty(container.ConnectedAxisId))
            {
                // When no partner is found, null is passed on and the pair counts as correct.
                var otherContainerInPair = input.AssignedAxes
                    .FirstOrDefault(pc => pc.IsPair(container));
                if (!IsPerformanceCombinationCorrect(container, otherContainerInPair))
                {
                    prevResult.Flags.DmmPerformanceCombinationError = true;
                    // The first bad pair is enough; this step only ever sets the flag to true and
                    // never clears it.
                    break;
                }
            }
        }

        return prevResult;
    }

    public bool IsPerformanceCombinationCorrect(ExtendedAxisPropertyContainer first, ExtendedAxisPropertyContainer second)
    {
        if (first is null || first.ControlMode != ControlMode.Servo || second is null || second.ControlMode != ControlMode.Servo)
        {
            return true;
        }

        return !_deniedCombinations.Contains((first.Performance.Level, second.Performance.Level));
    }
}
