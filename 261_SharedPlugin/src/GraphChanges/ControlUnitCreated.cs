using Cyravex.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Change when a control unit is created.
/// </summary>
/// <param name="Graph">the graph the control unit changed on</param>
/// <param name="ControlUnit">the newly created control unit</param>
public sealed record ControlUnitCreated(IGraph Graph, IDevice ControlUnit) : GraphChangeBase(Graph);
