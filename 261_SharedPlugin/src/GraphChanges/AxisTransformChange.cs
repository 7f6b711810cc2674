/*
 * Graph change record that pairs a graph with a read-only list of axis transform results.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Plugin.Mediator;

namespace Shared.Plugin.GraphChanges;

public sealed record AxisTransformChange(IGraph Graph, IReadOnlyList<AxisTransformResult> TransformResults) : GraphChangeBase(Graph);
