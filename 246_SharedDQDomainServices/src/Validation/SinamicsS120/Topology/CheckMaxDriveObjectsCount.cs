using System.Linq;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Topology;

public sealed class CheckMaxDriveObjectsCount : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
    /// <summary>
    /// Checks whether the number of drive objects (weighted endpoints) in all lines exceeds the maximum allowed number.
    /// </summary>
    protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult)
    {
        // Guard dog idiom
        if (input == null || input.ActualLines == null || !input.ActualLines.Any())
        {
            return prevResult;
        }

        // The total is summed over all lines, so three lines of 9 weighted endpoints give 27 and
        // exceed the limit of 24.
        int driveObjectsCount = input.ActualLines.Sum(line => line.WeightedEndpointCount);

        // The total is recorded whether or not it is over the limit, so the caller can report the
        // actual count.
        prevResult.ValidationValues.DriveObjectsCount = driveObjectsCount;

        if (driveObjectsCount > 24)
        {
            prevResult.ValidationFlags.MaxDriveObjectsCountExceededError = true;
        }

        return prevResult;
    }
}
