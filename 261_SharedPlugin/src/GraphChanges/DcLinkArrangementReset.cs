using Cyravex.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Change in status for the resetting of a dc link (between first and second section of the arrangement).
/// </summary>
/// <param name="Graph">the graph</param>
/// <param name="DcLink">the dc link whose arrangement is reset</param>
public sealed record DcLinkArrangementReset(IGraph Graph, IReadOnlyExtensibleGroup DcLink) : GraphChangeBase(Graph);
