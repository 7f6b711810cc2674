using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Provides the connections that a device's data fixes in advance.
/// </summary>
public interface IPredefinedConnectionsProvider : ICloneable<IPredefinedConnectionsProvider>
{
    IReadOnlyList<DriveCliqConnection> ProvidePredefinedConnections(IReadOnlyList<DriveCliqEndpoint> endpoints);
}
