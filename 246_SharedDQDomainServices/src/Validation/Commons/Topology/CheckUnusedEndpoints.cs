/*
 * Collects the connectable endpoints whose id appears in no actual connection and stores them as
 * UnusedEndpoints, which CheckIslandInTopology reads.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.Validation.Commons.Topology;

public sealed class CheckUnusedEndpoints : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult> {
	protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult) {
		if (input?.ConnectableEndpoints is null || input.ActualConnections is null || prevResult is null) {
			return prevResult;
		}
		var unusedEndpoints = input.ConnectableEndpoints
			.Where(e => !input.ActualConnections.Any(c => c.HasEndpointWithId(e.Id)))
			.ToArray();
		//single axis control unit doesn't need to connect with other device
		if (unusedEndpoints.Length == 1 && unusedEndpoints[0].EndpointDevice.IsSingleAxisControlUnit()) {
			// Returning here leaves UnusedEndpoints at whatever value it already held, instead of
			// storing the lone control unit.
			return prevResult;
		}
		// An empty array is stored when every endpoint is connected.
		prevResult.ValidationValues.UnusedEndpoints = unusedEndpoints;
		return prevResult;
	}
}
