/*
 * Graph change for one axis id, carrying the ids of the 24V consumers that changed.
 */
using Cyravex.Plugin;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

public sealed record Cable24VConsumerChange : GraphChangeBase
{
    public Cable24VConsumerChange(IGraph graph, string axisId) : base(graph)
    {
        AxisId = axisId;
        // Starts as an empty array, so the property is not null unless an object initializer sets
        // it to null.
        ChangedConsumerIds = [];
    }


    public string AxisId { get; }
    public string[] ChangedConsumerIds { get; init; }
}
