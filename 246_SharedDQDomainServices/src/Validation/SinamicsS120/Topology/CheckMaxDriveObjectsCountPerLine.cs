/*
 * Walks every line's weighted endpoint count. It raises an error flag when any line exceeds 14 and
 * records the largest count seen in ValidationValues.DriveObjectsCountPerLine.
 */
using System.Linq;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Topology;

/// <summary>
/// Check whether the maximum number of drive objects per line is exceeded by checking the weighted endpoint count.
/// </summary>
public sealed class CheckMaxDriveObjectsCountPerLine : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
    protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult)
    {
        // Guard dog idiom
        if (input == null || input.ActualLines == null || !input.ActualLines.Any())
        {
            return prevResult;
        }

        foreach (DriveCliqLine line in input.ActualLines)
        {
            // The flag is only ever set to true here, so a later line under the limit never clears
            // it.
            if (line.WeightedEndpointCount > 14)
            {
                prevResult.ValidationFlags.MaxDriveObjectsCountPerLineExceededError = true;
            }

            // Running maximum seeded from the value prevResult already holds: lines of 9, 15 and
            // 12 with a starting value of 0 store 15.
            if (line.WeightedEndpointCount > prevResult.ValidationValues.DriveObjectsCountPerLine)
            {
                prevResult.ValidationValues.DriveObjectsCountPerLine = line.WeightedEndpointCount;
            }
        }

        return prevResult;
    }
}
