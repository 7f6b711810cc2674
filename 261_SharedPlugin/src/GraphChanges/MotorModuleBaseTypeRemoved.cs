/*
 * Record for a graph change that passes the graph to GraphChangeBase and keeps the axis id.
 */
using Cyravex.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

public sealed record MotorModuleBaseTypeRemoved(IGraph Graph, string AxisId) : GraphChangeBase(Graph);
