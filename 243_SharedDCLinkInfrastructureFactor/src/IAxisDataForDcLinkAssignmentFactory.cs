/*
 * Factory contracts: one turns a read-only list of axis IDs into an IMotorDataFor24v; the other,
 * marked obsolete, builds assignment data per axis.
 */
using Shared.Common.DomainModel.Commons.Axis;

namespace Shared.DCLink.Infrastructure.Factories.Interfaces;

public interface IMotorDataFor24vFactory
{
    Shared.DCLink.DomainServices.Interfaces.IMotorDataFor24v GetMotorDataFor24V(IReadOnlyList<string> axesIds);
}

[Obsolete("This interface will be removed soon. Do not use it for new development.")]
public interface IAxisDataForDcLinkAssignmentFactory
{
    AxisDataForDcLinkAssignment Create(string axisId);
    AxisDataForDcLinkAssignment Create(string axisId, PortfolioSelectionData portfolio);
}
