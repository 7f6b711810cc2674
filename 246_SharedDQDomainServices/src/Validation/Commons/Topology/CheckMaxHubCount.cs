/*
 * Counts hub endpoints across all actual lines and stores both the count and the limit in the
 * result values, even when the count is within bounds.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.DQ.DomainServices.Validation.Commons.Topology;

public class CheckMaxHubCount : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult> {
	protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult) {
		if (input is null || input.ActualLines is null || prevResult is null) {
			return prevResult;
		}
		var hubCount = input.ActualLines
			.SelectMany(line => line.Endpoints)
			.Count(endpoint => endpoint.EndpointDevice.IsHub());
		var maxHubCount = GetMaxHubCount(input);

		prevResult.ValidationValues.HubCount = hubCount;
		prevResult.ValidationValues.MaxHubCount = maxHubCount;

		// With the default limit of 8, nine hubs set the flag and exactly eight do not. An
		// endpoint listed in two lines is counted twice.
		if (hubCount > maxHubCount) {
			prevResult.ValidationFlags.MaxHubCountExceededError = true;
		}

		return prevResult;
	}

	protected virtual int GetMaxHubCount(TopologyValidationPipeInput input) {
		//S120 supports up to 8 Hub in a line
		return 8;
	}
}
