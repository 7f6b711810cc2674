/*
 * Record for a graph change that passes the graph to its base and keeps the DC link group and line
 * module id.
 */
using Cyravex.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

public sealed record ParallelLineModuleSet(IGraph Graph, IExtensibleGroup DcLink, string LineModuleId) : GraphChangeBase(Graph);
