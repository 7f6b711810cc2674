/*
 * Exposes one device's DRIVE-CLiQ connections, hubs, additional articles and topology validation
 * state by delegating to helper objects that the constructor builds once around the same device.
 * Connection reads and writes go through the ConnectionAdapter, and hub data goes through the
 * HubAdapter. SaveDriveCliqConnectionsAndHubs combines both: it merges existing and new hubs into
 * one hub configuration and stores it in a graph command. If storing replaced endpoint ids, it
 * rewrites the connections to the new ids. Only after that does it save the connections, so they
 * are stored against the ids the hubs ended up with.
 */
using System.Diagnostics.CodeAnalysis;
using Desktop.Common.PlugIn.Types;
using Desktop.DQ.Infrastructure.Adapter.Interfaces;
using Desktop.DQ.PlugIn.Types.Article;
using Desktop.DQ.PlugIn.Types.BrokerManagers;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;
using Desktop.Common.Infrastructure.Commons;
// using Shared.Base.GuidPool.Enums; -- no part declares this namespace and no type from it is used here
using Shared.DQ.DomainModel;
using Shared.Plugin.Mediator;
using Guids4Plugin = Shared.Base.GuidPool.Guids4Plugin;
using TopologyType = Shared.Common.DomainModel.Commons.DriveCliq.TopologyType;


namespace Desktop.DQ.PlugIn.Types;

public sealed class DriveCliqAdapter : IDriveCliqAdapter
{
    private readonly IReadOnlyDevice _device;
    private readonly ConnectionAdapter _connectionAdapter;
    private readonly HubAdapter _hub;

    public string Id => _device.Id;

    /// <summary>
    /// Falls back to an empty string, not null, when the device has no group.
    /// </summary>
    public string ParentId => _device.GetGroup()?.Id ?? string.Empty;

    /// <summary>
    /// Built from the device's group plus the device's own name as the final path segment.
    /// </summary>
    public string ProjectRepresentationPath => ProjectPathHelper.GetProjectPathAsString(_device.GetGroup(), [_device.GetName()]);

    public TopologyType TopologyType { get; }

    public IBrokerStateManager<ValidateDriveCliqTopologyResult> TopologyValidator { get; }

    /// <summary>
    /// The explicit read-only members return the same instances as the writable ones, so both views
    /// share one state.
    /// </summary>
    IReadOnlyBrokerStateManager<ValidateDriveCliqTopologyResult> IReadOnlyDriveCliqAdapter.TopologyValidator => TopologyValidator;

    public IAdditionalArticleAdapter AdditionalArticle { get; }

    IReadOnlyAdditionalArticleAdapter IReadOnlyDriveCliqAdapter.AdditionalArticle => AdditionalArticle;

    public IHubAdapter Hub => _hub;

    IReadOnlyHubAdapter IReadOnlyDriveCliqAdapter.Hub => Hub;

    public DriveCliqAdapter(IReadOnlyDevice device, IPersistentStorage storage, TopologyType topologyType, IGraphChangeDispatcher graphChangeDispatcher)
    {
        _device = device;
        _connectionAdapter = new ConnectionAdapter(device);
        _hub = new HubAdapter(device, graphChangeDispatcher);
        TopologyType = topologyType;
        // The validator keeps its state under the "TopologyValidationState" key, in the given
        // storage, for this device.
        TopologyValidator = new ValidateDriveCliqTopologyBrokerStateManager(storage, _device) { State = "TopologyValidationState" };
        AdditionalArticle = new AdditionalArticleAdapter(device);
    }

    /// <summary>
    /// Only single-axis (converter) topologies depend on the device holding a "DqParticipant"
    /// container; every other topology type always counts as having a topology.
    /// </summary>
    public bool HasTopology()
    {
        // A single-axis device without a "DqParticipant" container reports false. Every other
        // topology type returns true without looking at containers.
        return TopologyType == TopologyType.SingleAxis
            ? _device.GetContainers().Any(x => x.ContainerType == "DqParticipant")
            : true;
    }

    public IList<DriveCliqConnection> GetDriveCliqConnections()
    {
        // Copies the connections into a new array, so the caller's list is separate from the
        // adapter's enumeration.
        return _connectionAdapter.GetConnections().ToArray();
    }

    public void SaveDriveCliqConnectionsAndHubs(IEnumerable<DriveCliqConnection> connections, IEnumerable<DriveCliqHub> createdHubs)
    {
        // Lazy concatenation with stored hubs first, then the new ones. CreateHubConfig enumerates
        // it once.
        var allHubs = _hub.GetHubs().Concat(createdHubs);
        var hubConfig = _hub.CreateHubConfig(allHubs);

        // When the merged hubs match what is stored, no command runs and the connections are saved
        // with their ids unchanged.
        if (hubConfig.HasChanges)
        {
            SizerCommand.CreateAndExecute("ID_Command_SaveDriveCliqHub", graph =>
            {
                var device = graph.GetWriter(_device);
                // If the graph gives no writer for the device, hub changes are dropped, but the
                // connections below are still saved.
                if (device == null)
                {
                    return;
                }

                // replacedIds maps an old endpoint id to the id it was stored under. For example,
                // {"h1" → "h7"} moves every connection end that pointed at "h1" onto "h7".
                hubConfig.StoreChanges(device, out var replacedIds);
                if (replacedIds.Count > 0)
                {
                    // Reassigns the captured parameter that SaveDriveCliqConnections reads below.
                    // ToArray forces the lazy remapping to run here, while replacedIds is in hand.
                    connections = UpdateEndpointIdsInConnections(connections, replacedIds).ToArray();
                }
            });
        }

        SaveDriveCliqConnections(connections);
    }

    public void SaveDriveCliqConnections(IEnumerable<DriveCliqConnection> connections)
    {
        _connectionAdapter.SaveConnections(connections);
    }

    public void AddDriveCliqConnection(DriveCliqConnection connection)
    {
        _connectionAdapter.AddConnection(connection);
    }

    public void UpdateDriveCliqConnection(string connectionId, DriveCliqConnection newValue)
    {
        _connectionAdapter.UpdateConnection(connectionId, newValue);
    }

    public void DeleteDriveCliqConnection(string connectionId)
    {
        _connectionAdapter.DeleteConnection(connectionId);
    }

    public void DeleteAllDriveCliqConnections()
    {
        _connectionAdapter.DeleteAllConnections();
    }

    /// <summary>
    /// A lazy iterator that yields a modified copy of each connection and leaves the input records
    /// unchanged.
    /// </summary>
    private static IEnumerable<DriveCliqConnection> UpdateEndpointIdsInConnections(IEnumerable<DriveCliqConnection> connections, IReadOnlyDictionary<string, string> replacedIds)
    {
        foreach (var connection in connections)
        {
            // Update module and motor end IDs if they have been changed/replaced
            var newModuleId = connection.ModuleEndDevice?.Id is { } moduleId ? replacedIds.GetValueOrDefault(moduleId) ?? moduleId : null;
            var newMotorId = connection.MotorEndDevice?.Id is { } motorId ? replacedIds.GetValueOrDefault(motorId) ?? motorId : null;

            yield return connection with
            {
                ModuleEndDevice = connection.ModuleEndDevice is null ? null : connection.ModuleEndDevice with { Id = newModuleId },
                MotorEndDevice = connection.MotorEndDevice is null ? null : connection.MotorEndDevice with { Id = newMotorId }
            };
        }
    }
}
