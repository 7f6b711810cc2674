/*
 * Flags an invalid TM54F combination on a line where some connection has TM54F at its motor end.
 * It is invalid when the first such connection is not first in the list, or when the line has any
 * converter endpoint. Lines are scanned in order, and the loop stops at the first invalid one.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SinamicsS120.Topology;

/// <summary>
/// Validates that the TM54F is only in combination with at least once Motor Module in the top position.
/// </summary>
/// <remarks>
/// <seealso cref="DomainServices.Validation.Commons.Topology.TopologyValidationPipeLine"/>
/// <seealso cref="PipeBase{TInput,TResult}"/>
/// </remarks>
public sealed class CheckTM54FCombinations : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
    protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult)
    {
        if (input == null || input.ActualLines == null)
        {
            return prevResult;
        }

        foreach (DriveCliqLine line in input.ActualLines)
        {
            // Reset per line. The Any lambda increments it for each connection inspected, and Any
            // stops at the first match, so it ends as the 1-based position of the first TM54F
            // connection.
            var tm54fPosition = 0;

            if (line.Connections.Any(x =>
                {
                    tm54fPosition++;
                    return x.MotorEndDevice.EndpointDevice == EndpointDevice.TM54F;
                }))
            {
                // Example: TM54F on the third connection gives position 3 and fails. On the first
                // connection it passes unless the line has a converter endpoint.
                if (tm54fPosition > 1 || line.Endpoints.Any(e => e.EndpointDevice.IsConverter()))
                {
                    prevResult.ValidationFlags.HasInvalidTM54FCombinationError = true;
                    break;
                }
            }
        }

        return prevResult;
    }
}
