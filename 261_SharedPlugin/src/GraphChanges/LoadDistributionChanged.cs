using Cyravex.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Wenn die lastverteilung geändert wurde.
/// </summary>
/// <param name="Graph">Die Graphinstanz aus dem Cyravex.Plugin.</param>
/// <param name="Axis">Die Achse für die die Lastverteilung geändert wurde.</param>
public sealed record LoadDistributionChanged(
    IGraph Graph,
    IReadOnlyExtensibleGroup Axis) : GraphChangeBase(Graph);
