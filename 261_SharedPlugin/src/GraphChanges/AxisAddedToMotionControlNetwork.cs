/*
 * Change record carrying the graph, one axis id and that axis's supported axis types.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

public sealed record AxisAddedToMotionControlNetwork(
    IGraph Graph,
    string AxisId,
    IReadOnlyList<AxisType> SupportedAxisTypes) : GraphChangeBase(Graph);
