/*
 * Raises the invalid TM54F combination flag for the first line where a TM54F sits at a motor end
 * but not on the first connection, or shares the line with a converter without control unit.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainServices.Validation.Commons.Topology;

namespace Shared.DQ.DomainServices.Validation.SingleAxis.Topology;

public sealed class CheckSingleAxisTM54FCombinations : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
    protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult)
    {
        if (input is null || input.ActualLines is null)
        {
            return prevResult;
        }

        foreach (var line in input.ActualLines)
        {
            var tm54fPosition = 0;
            // Any stops at the first match, so the counter ends as the 1-based position of the
            // first TM54F connection; for example, a TM54F on the second connection gives 2 and
            // triggers the error.
            var conn = line.Connections.Any(x => tm54fPosition++ is var _ && x.MotorEndDevice.EndpointDevice is EndpointDevice.TM54F);

            if (conn && (tm54fPosition > 1 || line.Endpoints.Any(e => e.EndpointDevice.IsConverterWithoutControlUnit())))
            {
                prevResult.ValidationFlags.HasInvalidTM54FCombinationError = true;
                break;
            }
        }

        return prevResult;
    }
}
