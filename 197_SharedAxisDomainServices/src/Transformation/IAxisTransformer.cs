/*
 * Top-level contract that transforms a source axis together with additional axes into a read-only
 * list of results, as directed by a TransformDescriptor, with cancellation.
 */
using System.Collections.Generic;
using System.Threading;
using Shared.Axis.DomainModel.Transformation;
using Shared.Axis.DomainModel.Transformation.Descriptors;
using Shared.Common.DomainModel.Commons.Axis;

namespace Shared.Axis.DomainServices.Transformation;

public interface IAxisTransformer
{
    IReadOnlyList<AxisTransformResult> Transform(AxisTransformData sourceAxis, IEnumerable<AxisTransformData> additionalAxes, TransformDescriptor transformDescriptor, CancellationToken cancelToken);
}
