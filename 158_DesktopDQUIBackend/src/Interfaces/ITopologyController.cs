using Desktop.DQ.UI.Backend.CreateMyConfig;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;
using System.Collections.Generic;

namespace Desktop.DQ.UI.Backend.Interfaces;

/// <summary>
/// Controller that wraps the IDriveCliqAdapters and provides topology information.
/// </summary>
public interface ITopologyController : IController
{
    /// <summary>
    /// Gets information about which endpoints are unused.
    /// </summary>
    DqTopologyAvailabilityData Availability { get; }

    /// <summary>
    /// Gets the endpoint connections of current topology.
    /// </summary>
    DQTopologyData Topology { get; }

    /// <summary>
    /// Event that is called if the summary results change.
    /// </summary>
    event EventHandler TopologyChanged;

    /// <summary>
    /// Adds empty connection with selected device and port configuration.
    /// </summary>
    /// <param name="moduleEndDevice">Selected module end device.</param>
    /// <param name="moduleEndPort">Selected module end port.</param>
    /// <param name="motorEndDevice">Selected motor end device.</param>
    /// <param name="motorEndPort">Selected motor end port.</param>
    /// <param name="connectionArticles">Selected cable articles.</param>
    /// <param name="cableConnectorsConfiguration"> Cable Connector Configuration.</param>
    void AddNewConnection(DriveCliqEndpoint moduleEndDevice,
                          Port moduleEndPort,
                          DriveCliqEndpoint motorEndDevice,
                          Port motorEndPort,
                          IReadOnlyList<DriveCliqConnectionArticle> connectionArticles,
                          CableConnectorsConfiguration cableConnectorsConfiguration);

    /// <summary>
    /// Deletes the selected connection with selected id.
    /// </summary>
    /// <param name="id">id of the connection.</param>
    void DeleteConnection(string id);

    /// <summary>
    /// Delete all existing entries in <see cref="IDriveCliqAdapter"/>.
    /// Clear Devices and Connections form <see cref="IDriveCliqAdapter"/>.
    /// </summary>
    void DeleteAllConnections();

    /// <summary>
    /// Updates selected connection with selected device ports, cable articles and cable connector configuration.
    /// </summary>
    /// <param name="id">id of the connection.</param>
    /// <param name="moduleEndDevice">Selected module end device.</param>
    /// <param name="moduleEndPort">Selected module end port.</param>
    /// <param name="motorEndDevice">Selected motor end device.</param>
    /// <param name="motorEndPort">Selected motor end port.</param>
    /// <param name="connectionArticles">Selected cable articles.</param>
    /// <param name="cableConnectorsConfiguration">Cable Connector Configuration.</param>
    /// <param name="comment">Comment of the connection.</param>
    void UpdateConnection(string id, DriveCliqEndpoint moduleEndDevice,
                          Port moduleEndPort,
                          DriveCliqEndpoint motorEndDevice,
                          Port motorEndPort,
                          IReadOnlyList<DriveCliqConnectionArticle> connectionArticles,
                          CableConnectorsConfiguration cableConnectorsConfiguration,
                          string comment);

    /// <summary>
    /// Updates the comment of a connection by its ID.
    /// </summary>
    /// <param name="id">Id of connection</param>
    /// <param name="comment">comment of connection</param>
    void UpdateConnection(string id, string comment);

    /// <summary>
    /// Method for generating the topology. The results can be accessed by the result property afterwards.
    /// </summary>
    public void GenerateTopology();

    /// <summary>
    /// Sets the recommended cable for the connection
    /// </summary>
    /// <param name="connectionId">id of the connection for which recommended cable should be set</param>
    public void SetRecommendedCable(string connectionId);

    /// <summary>
    /// Sets the recommended cable for all connections
    /// </summary>
    public void SetAllRecommendedCables();

    /// <summary>
    /// Create a <see cref="ICmcExport"/> instance for initializing a CMC export.
    /// </summary>
    /// <returns>A new export instance.</returns>
    ICmcExport CreateCmcExport();

    /// <summary>
    /// Creates the <see cref="ICableProvider"/>.
    /// </summary>
    /// <returns>The created provider.</returns>
    ICableProvider CreateCableProvider();
}
