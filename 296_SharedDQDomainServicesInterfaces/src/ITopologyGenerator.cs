using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Generates a DRIVE-CLiQ topology for a set of endpoints.
/// </summary>
public interface ITopologyGenerator
{
    TopologyGeneratorResult Generate(IEnumerable<DriveCliqEndpoint> endpoints, IReadOnlyList<DriveCliqConnection> predefinedConnections,
        IDQArrangementInfoProvider arrangementInfoProvider, CancellationToken cancelToken);
}
