/*
 * Change record carrying the graph, one axis id and the control mode that axis now has.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

public sealed record AxisControlModeChanged(IGraph Graph, string AxisId, ControlMode NewControlMode)
    : GraphChangeBase(Graph);
