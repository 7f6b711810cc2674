using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <param name="Graph">the graph the control unit changed on</param>
/// <param name="axisIds">the id of axes whose control unit changed</param>
public sealed record ControlUnitGenerationChanged(IGraph Graph, List<string> axisIds) : GraphChangeBase(Graph);
