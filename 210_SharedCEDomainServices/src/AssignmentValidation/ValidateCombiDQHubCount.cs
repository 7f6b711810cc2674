/*
 * For Sinumerik828D CPUs only, flags an error when combi items are assigned and DriveCliqHubCount
 * is above one, and stores the count and limit on the result; other CPU types pass the result on
 * untouched.
 */
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation;

/// <summary>
/// Defines the <see cref="ValidateCombiDQHubCount" />
/// </summary>
public sealed class ValidateCombiDQHubCount : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
{
    private const int _driveCliqHubCountLimit = 1;

    /// <summary>
    /// Validation error when combiDq hub count are greater than limit set.
    /// </summary>
    /// <param name="input">input</param>
    /// <param name="prevResult">prevResult</param>
    /// <returns> AssignmentValidationData</returns>
    protected override AssignmentValidationData HandleRequest(AssignmentValidationPipeInput input,
        AssignmentValidationData prevResult)
    {
        // Invalid input or a missing result is handed back as is, so this step adds nothing.
        if (!input.IsValid() || prevResult == null)
        {
            return prevResult;
        }

        if (input.CpuType == CpuType.Sinumerik828D)
        {
            var isCombiAssigned = input.GetAssignedCombiItems().Any();

            // Both conditions must hold: 2 hubs with a combi assigned sets the flag, 2 hubs with
            // no combi clears it, and exactly 1 hub never trips it.
            var result = isCombiAssigned && input.DriveCliqHubCount > _driveCliqHubCountLimit;

            prevResult.Flags.Combi828DMaxDQHubCountExceededError = result;
            prevResult.Values.DriveCliqHubCount = input.DriveCliqHubCount;
            prevResult.Values.DriveCliqHubCountLimit = _driveCliqHubCountLimit;
        }

        return prevResult;
    }
}
