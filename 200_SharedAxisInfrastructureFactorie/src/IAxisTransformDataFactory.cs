/*
 * Contract implemented by AxisTransformDataFactory, which returns null for unknown axis ids.
 */
using Shared.Axis.DomainModel.Transformation;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface IAxisTransformDataFactory
    {
        AxisTransformData Create(string axisId);
    }
}
