/*
 * Extends the read-only adapter with writes. Three properties are redeclared with new so that they
 * return writable types. The methods save, add, update and delete connections, and one call saves
 * connections together with newly created hubs.
 */
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;
using Shared.DQ.DomainModel;

namespace Shared.DQ.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read and write access to the DRIVE-CLiQ data of one device.
/// </summary>
public interface IDriveCliqAdapter : IReadOnlyDriveCliqAdapter
{
    new IBrokerStateManager<ValidateDriveCliqTopologyResult> TopologyValidator { get; }

    new IAdditionalArticleAdapter AdditionalArticle { get; }

    new IHubAdapter Hub { get; }

    void SaveDriveCliqConnectionsAndHubs(IEnumerable<DriveCliqConnection> connections, IEnumerable<DriveCliqHub> createdHubs);

    void SaveDriveCliqConnections(IEnumerable<DriveCliqConnection> connections);

    void AddDriveCliqConnection(DriveCliqConnection connection);

    /// <summary>
    /// Update and delete address a connection by its string id.
    /// </summary>
    void UpdateDriveCliqConnection(string connectionId, DriveCliqConnection newValue);

    void DeleteDriveCliqConnection(string connectionId);

    void DeleteAllDriveCliqConnections();
}
