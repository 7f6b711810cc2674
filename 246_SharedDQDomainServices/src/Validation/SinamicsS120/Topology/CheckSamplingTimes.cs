/*
 * Sets the incompatible-sampling-times flag when any endpoint on any line has a sampling time its
 * line reports as incompatible. The flag is assigned rather than OR-ed, so it overwrites an
 * earlier value, and an empty line list yields false.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Topology;

public sealed class CheckSamplingTimes : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
    protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult)
    {
        // Guard dog idiom
        if (input == null || input.ActualLines == null)
        {
            return prevResult;
        }

        var hasIncompatibleSamplingTimesOnLine = input.ActualLines
            .Any(l => HasIncompatibleSamplingTimes(l));

        prevResult.ValidationFlags.IncompatibleSamplingTimesOnLineError = hasIncompatibleSamplingTimesOnLine;

        return prevResult;
    }

    /// <summary>
    /// Each endpoint's own sampling time is tested against its line; a single incompatible endpoint
    /// makes the line fail.
    /// </summary>
    private static bool HasIncompatibleSamplingTimes(DriveCliqLine line) =>
        line.Endpoints.Any(e => !line.IsCompatibleWithSamplingTime(e.GetSamplingTime()));
}
