using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Provides the DRIVE-CLiQ connections between the given endpoints.
/// </summary>
public interface IConnectionProvider : ICloneable<IConnectionProvider>
{
    IReadOnlyList<DriveCliqConnection> ProvideConnections(IEnumerable<DriveCliqEndpoint> endpoints, CancellationToken cancelToken);
}
