/*
 * Change record with the same fields as AxisAddedToMotionControlNetwork: graph, axis id and
 * supported axis types.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

public sealed record AxisReassignedToControlUnit(
    IGraph Graph,
    string AxisId,
    IReadOnlyList<AxisType> SupportedAxisTypes) : GraphChangeBase(Graph);
