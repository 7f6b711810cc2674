/*
 * Change record carrying the affected graph and an array of axis ids.
 */
using Cyravex.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

public sealed record AxesMovedUnderMultiAxis(IGraph Graph, string[] AxisIds) : GraphChangeBase(Graph);
