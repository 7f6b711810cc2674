/*
 * Flags an island when a connectable endpoint, other than the main control unit, appears in none
 * of the actual lines. If unused endpoints are already recorded in the result, this check is
 * skipped and the earlier result stands.
 */
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.Validation.Commons.Topology;

public sealed class CheckIslandInTopology : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult> {
	protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult) {
		if (input?.ConnectableEndpoints is null || input.ActualLines is null || prevResult is null) {
			return prevResult;
		}

		if (prevResult.ValidationValues.UnusedEndpoints.Any()) {
			return prevResult;
		}

		// Copying into a set lets the control unit be removed without changing the input
		// collection.
		var allEndpoints = input.ConnectableEndpoints.ToHashSet();

		// Remove Control Unit from endpoints
		var controlUnit = allEndpoints.GetMainControlUnit();
		allEndpoints.Remove(controlUnit);

		// Find Island Endpoint(s) and set IsolatedNode Error
		foreach (var endpoint in allEndpoints) {
			var found = input.ActualLines.Any(line => line.Endpoints.Contains(endpoint));
			if (!found) {
				prevResult.ValidationFlags.HasIslandInTopologyError = true;
				break; // island is found, no more searching is needed
			}
		}

		return prevResult;
	}
}
