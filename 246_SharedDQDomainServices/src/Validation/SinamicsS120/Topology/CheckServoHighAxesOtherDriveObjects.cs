/*
 * Sets ServoHighMixedWithOtherError when some line holds a Servo High endpoint together with any
 * endpoint not compatible with Servo High. Because the flag is assigned, it becomes false when no
 * line matches.
 */
using System.Linq;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Topology;

public sealed class CheckServoHighAxesOtherDriveObjects : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
    protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult)
    {
        // ConnectableEndpoints is checked for null here but not otherwise read.
        if (input == null || input.ActualLines == null || input.ConnectableEndpoints == null)
        {
            return prevResult;
        }

        var result = input.ActualLines.Any(line =>
            line.Endpoints.Any(e => e.IsServoHigh()) &&
            line.Endpoints.Any(e => !e.IsCompatibleWithServoHigh()));

        prevResult.ValidationFlags.ServoHighMixedWithOtherError = result;

        return prevResult;
    }
}
