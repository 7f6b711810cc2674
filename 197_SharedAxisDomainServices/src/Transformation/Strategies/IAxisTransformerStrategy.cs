/*
 * Per-strategy transformation contract that maps a source axis and additional axes to results;
 * unlike IAxisTransformer, it takes no TransformDescriptor.
 */
using System.Collections.Generic;
using System.Threading;
using Shared.Axis.DomainModel.Transformation;
using Shared.Common.DomainModel.Commons.Axis;

namespace Shared.Axis.DomainServices.Transformation.Strategies;

public interface IAxisTransformerStrategy
{
    IReadOnlyList<AxisTransformResult> Transform(AxisTransformData sourceAxis, IEnumerable<AxisTransformData> additionalAxes, CancellationToken cancelToken);
}
