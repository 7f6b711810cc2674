/*
 * Detects a cycle among the devices linked by the actual connections. Each connection is treated
 * as an undirected edge between its module-end and motor-end device ids, and the edges are walked
 * breadth-first. A neighbour that is still unvisited but already waiting in the queue means two
 * paths reach it, so the cycle flag is set and the method returns at once. When the queue drains,
 * TryGetNextUnvisitedNode restarts the walk in another group of connected devices.
 */
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.DQ.DomainServices.Validation.Commons.Topology;

public sealed class CheckCycleInTopology : PipeBase<TopologyValidationPipeInput, TopologyValidationPipeResult> {
	protected override TopologyValidationPipeResult HandleRequest(TopologyValidationPipeInput input, TopologyValidationPipeResult prevResult) {
		if (input is null || input.ActualConnections is null || !input.ActualConnections.Any()) {
			return prevResult;
		}

		// A connection that lacks either device id is dropped here, so it never forms an edge.
		var graph = input.ActualConnections
			.Select(x => (Id: x.ModuleEndDevice?.Id, Id2: x.MotorEndDevice?.Id))
			.Where(x => x.Id is not null && x.Id2 is not null);
		Queue<string> queue = new();
		if (graph.Any()) {
			queue.Enqueue(graph.First().Id!);
		}
		HashSet<string> visitedNodes = [];
		while (queue.TryDequeue(out var node)) {
			visitedNodes.Add(node);
			IEnumerable<string> neighbors = graph
				.Where(x => x.Id == node || x.Id2 == node)
				.Select(x => x.Id == node ? x.Id2! : x.Id!);
			foreach (var neighbor in neighbors) {
				if (!visitedNodes.Contains(neighbor)) {
					// Example: with edges A-B, B-C and C-A, visiting A queues B and C, and
					// visiting B then finds C still queued, so a cycle is reported. Two
					// connections between the same pair of devices also trip this check.
					if (queue.Contains(neighbor)) {
						prevResult.ValidationFlags.HasCycleInTopologyError = true;
						return prevResult;
					} else {
						queue.Enqueue(neighbor);
					}
				}
			}
			//Check unvisited nodes to deal with multiple connected graph
			if (queue.Count == 0) {
				if (TryGetNextUnvisitedNode(graph, visitedNodes, out var next)) {
					queue.Enqueue(next!);
				}
			}
		}
		return prevResult;
	}

	private bool TryGetNextUnvisitedNode(IEnumerable<(string? Id, string? Id2)> graph, IEnumerable<string> visitedNodes, out string? nextUnvisitedNode) {
		nextUnvisitedNode = graph.FirstOrDefault(x => !visitedNodes.Contains(x.Id) || !visitedNodes.Contains(x.Id2)).Id;

		return nextUnvisitedNode is not null;
	}
}
