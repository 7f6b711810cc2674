using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Axis;

namespace Desktop.Axis.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Transforms a set of axes into another axis kind (single, extra-low-voltage single, coupled single,
/// multi-axis, combi) and hands back one result per axis, which the callers then store on the group.
/// A reference axis (e.g. the first axis of the target DC link) gives the form the axes take; null when there is none.
/// </summary>
public interface ICommonAxisTransformController
{
    IReadOnlyList<AxisTransformResult> TransformToSingle(IEnumerable<string> axisIds);

    IReadOnlyList<AxisTransformResult> TransformToExtraLowVoltageSingle(IEnumerable<string> axisIds);

    IReadOnlyList<AxisTransformResult> TransformToCoupledSingle(IEnumerable<string> axisIds, string referenceAxisId);

    IReadOnlyList<AxisTransformResult> TransformToMulti(IEnumerable<string> axisIds, string referenceAxisId);

    IReadOnlyList<AxisTransformResult> TransformToCombi(IEnumerable<string> axisIds);
}
