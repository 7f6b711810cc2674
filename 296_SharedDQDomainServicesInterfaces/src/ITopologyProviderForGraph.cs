using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// The part of a topology provider the topology graph needs: whether a topology is available.
/// </summary>
public interface ITopologyProviderForGraph
{
    DqTopologyAvailabilityData? ProvideAvailabilityData(CancellationToken cancelToken);
}
