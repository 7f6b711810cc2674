/*
 * Counts assigned axes at High performance level and flags an error when they exceed the input's
 * allowed count, also storing that limit on the result.
 */
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Extensions;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.AssignmentValidation;

public sealed class ValidateHighPerformanceAxisCount : PipeBase<AssignmentValidationPipeInput, AssignmentValidationData>
{
    protected override AssignmentValidationData HandleRequest(AssignmentValidationPipeInput input, AssignmentValidationData prevResult)
    {
        if (!input.IsValid() || prevResult == null)
        {
            return prevResult;
        }

        var highPerformanceCount = input.AssignedAxes.Count(x => x.Performance.Level == PerformanceLevel.High);

        // The comparison is strict: with an allowed count of 2, two High axes pass and three set
        // the flag.
        prevResult.Flags.MaxHighPerformanceAxisPerCUExceededError =
            highPerformanceCount > input.AllowedHighPerformanceAxisCount;

        prevResult.Values.HighPerformanceAxisLimitPerCu = input.AllowedHighPerformanceAxisCount;

        return prevResult;
    }
}
