using Shared.Common.DomainModel.Commons.Axis;
using Shared.DCLink.DomainModel;

namespace Desktop.DCLink.Infrastructure.Factories;

/// <summary>
/// Builds the property container of an axis for the DC link assignment.
/// </summary>
public interface IAxisPropertyContainerFactory
{
    AxisPropertyContainer Create(string axisId, AxisDataForDcLinkAssignment axisData);
}
