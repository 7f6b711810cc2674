/*
 * Graph change record carrying the graph and an extensible group passed as DcLink.
 */
using Cyravex.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

public sealed record CapacitorModuleCreatedOrRemoved(IGraph Graph, IReadOnlyExtensibleGroup DcLink) : GraphChangeBase(Graph);
