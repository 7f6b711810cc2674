using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Creates the DRIVE-CLiQ hubs a topology needs.
/// </summary>
public interface IHubCreator
{
    IEnumerable<DriveCliqHub> CreateHubs(TopologyState state);

    IEnumerable<DriveCliqEndpoint> ToEndpoints(IEnumerable<DriveCliqHub> hubs);

    bool IsHubNeeded(TopologyState state);
}
