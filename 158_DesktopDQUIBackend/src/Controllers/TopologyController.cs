/*
 * Holds the session's current DriveCliq topology and passes connection edits to the selected DQ
 * adapter. Initialize subscribes to adapter selection changes and builds three strategy/state
 * machine pairs, tied to the adapter Id, for reading the topology, generating it and recommending
 * cables. A selection change tears these pairs down and rebuilds them for the new adapter. Read
 * results replace Availability and Topology and raise TopologyChanged, while generate and
 * recommend results are written back through the adapter. Initialize must run before the edit
 * methods, which call the adapter directly.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.DQ.Infrastructure.Broker;
using Desktop.DQ.UI.Backend.ControllerContext;
using Desktop.DQ.UI.Backend.ControllerContext.Factories;
using Desktop.DQ.UI.Backend.CreateMyConfig;
using Desktop.DQ.UI.Backend.Interfaces;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DQ.UI.Backend.Controllers;

[Export(typeof(ITopologyController), ExportMode.Session)]
public sealed class TopologyController : ITopologyController
{
    private readonly IDriveCliqSelectionManager _driveCliqSelectionManager;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IDQCableProviderFactory _cableProviderFactory;
    private readonly ICmcExportFactory _cmcExportFactory;
    private readonly IGetDQTopologyControllerStrategyFactory _getTopologyControllerStrategyFactory;
    private readonly IGenerateDQTopologyControllerStrategyFactory _generateTopologyControllerStrategyFactory;
    private readonly IGetRecommendedDQCablesControllerStrategyFactory _getRecommendedCablesControllerStrategyFactory;

    /// <summary>
    /// The currently selected adapter. It is null before Initialize, after Deinitialize and while
    /// no adapter is selected; in those cases the strategy and state machine fields below are null
    /// too.
    /// </summary>
    private IDriveCliqAdapter _dqAdapter;

    private IGetDriveCliqTopologyControllerStrategy _getTopologyStrategy;
    private IControllerStateMachine _getTopologyStateMachine;

    private IGenerateTopologyControllerStrategy _generateTopologyStrategy;
    private IControllerStateMachine _generateTopologyStateMachine;

    private IGetRecommendedDQCablesControllerStrategy _getRecommendedDQCablesStrategy;
    private IControllerStateMachine _getRecommendedDQCablesStateMachine;

    public DqTopologyAvailabilityData Availability { get; private set; }
    public DQTopologyData Topology { get; private set; }

    public event EventHandler TopologyChanged;

    public TopologyController(IDriveCliqSelectionManager driveCliqSelectionManager, IDateTimeProvider dateTimeProvider, IDQCableProviderFactory cableProviderFactory,
        ICmcExportFactory cmcExportFactory, IGetDQTopologyControllerStrategyFactory getTopologyControllerStrategyFactory,
        IGenerateDQTopologyControllerStrategyFactory generateTopologyControllerStrategyFactory,
        IGetRecommendedDQCablesControllerStrategyFactory getRecommendedCablesControllerStrategyFactory)
    {
        _driveCliqSelectionManager = driveCliqSelectionManager;
        _dateTimeProvider = dateTimeProvider;
        _cableProviderFactory = cableProviderFactory;
        _cmcExportFactory = cmcExportFactory;
        _getTopologyControllerStrategyFactory = getTopologyControllerStrategyFactory;
        _generateTopologyControllerStrategyFactory = generateTopologyControllerStrategyFactory;
        _getRecommendedCablesControllerStrategyFactory = getRecommendedCablesControllerStrategyFactory;

        // Defaults used until the first read result replaces them in UpdateTopology.
        Availability = new DqTopologyAvailabilityData { IsAvailable = true };
        Topology = new DQTopologyData();
    }

    /// <summary>
    /// Subscribes before reading SelectedDQAdapter, so any selection change after this point
    /// rebuilds the state machines.
    /// </summary>
    public void Initialize()
    {
        _driveCliqSelectionManager.SelectedDQAdapterChanged += OnSelectedDQAdapterChanged;
        _dqAdapter = _driveCliqSelectionManager.SelectedDQAdapter;

        InitializeDeviceDependentStateMachines();
    }

    public void Deinitialize()
    {
        _driveCliqSelectionManager.SelectedDQAdapterChanged -= OnSelectedDQAdapterChanged;
        _dqAdapter = null;

        DeinitializeDeviceDependentStateMachines();
    }

    /// <summary>
    /// Tears down first, so the old adapter's strategy handlers are detached before the new
    /// adapter's pairs are created. If the new adapter is null, all pairs stay unset.
    /// </summary>
    private void OnSelectedDQAdapterChanged(object sender, EventArgs e)
    {
        DeinitializeDeviceDependentStateMachines();
        _dqAdapter = _driveCliqSelectionManager.SelectedDQAdapter;
        InitializeDeviceDependentStateMachines();
    }

    private void InitializeDeviceDependentStateMachines()
    {
        if (_dqAdapter == null)
        {
            return;
        }

        var getTopologyTuple = _getTopologyControllerStrategyFactory.Create(_dqAdapter.Id);
        _getTopologyStrategy = getTopologyTuple.strategy;
        _getTopologyStateMachine = getTopologyTuple.stateMachine;
        // Subscribing before Initialize means a result raised while the state machine starts
        // already reaches the handler.
        _getTopologyStrategy.ResultChanged += OnGetTopologyResultChanged;
        _getTopologyStateMachine.Initialize();

        var generateTopologyTuple = _generateTopologyControllerStrategyFactory.Create(_dqAdapter.Id);
        _generateTopologyStrategy = generateTopologyTuple.strategy;
        _generateTopologyStateMachine = generateTopologyTuple.stateMachine;
        _generateTopologyStrategy.ResultChanged += OnGenerateTopologyResultChanged;
        _generateTopologyStateMachine.Initialize();

        var getDqRecommendedCablesTuple = _getRecommendedCablesControllerStrategyFactory.Create(_dqAdapter.Id);
        _getRecommendedDQCablesStrategy = getDqRecommendedCablesTuple.strategy;
        _getRecommendedDQCablesStateMachine = getDqRecommendedCablesTuple.stateMachine;
        _getRecommendedDQCablesStrategy.ResultChanged += OnGetRecommendedCablesResultChanged;
        _getRecommendedDQCablesStateMachine.Initialize();
    }

    /// <summary>
    /// Checks each field on its own, so the method also works when Initialize returned early. A
    /// second call does nothing.
    /// </summary>
    private void DeinitializeDeviceDependentStateMachines()
    {
        if (_getTopologyStrategy != null)
        {
            _getTopologyStrategy.ResultChanged -= OnGetTopologyResultChanged;
            _getTopologyStrategy = null;
        }

        if (_getTopologyStateMachine != null)
        {
            _getTopologyStateMachine.Deinitialize();
            _getTopologyStateMachine = null;
        }

        if (_generateTopologyStrategy != null)
        {
            _generateTopologyStrategy.ResultChanged -= OnGenerateTopologyResultChanged;
            _generateTopologyStrategy = null;
        }

        if (_generateTopologyStateMachine != null)
        {
            _generateTopologyStateMachine.Deinitialize();
            _generateTopologyStateMachine = null;
        }

        if (_getRecommendedDQCablesStrategy != null)
        {
            _getRecommendedDQCablesStrategy.ResultChanged -= OnGetRecommendedCablesResultChanged;
            _getRecommendedDQCablesStrategy = null;
        }

        if (_getRecommendedDQCablesStateMachine != null)
        {
            _getRecommendedDQCablesStateMachine.Deinitialize();
            _getRecommendedDQCablesStateMachine = null;
        }
    }

    private void OnGetTopologyResultChanged(object sender, EventArgs e)
    {
        UpdateTopology();
    }

    /// <summary>
    /// A new connection has no Id, is marked as not generated and is stamped with the current UTC
    /// time. It goes straight to the adapter; Topology changes only when a new read result arrives.
    /// </summary>
    public void AddNewConnection(DriveCliqEndpoint moduleEndDevice, Port moduleEndPort, DriveCliqEndpoint motorEndDevice, Port motorEndPort, IReadOnlyList<DriveCliqConnectionArticle> connectionArticles, CableConnectorsConfiguration cableConnectorsConfiguration)
    {
        var connection = new DriveCliqConnection
        {
            Id = null,
            ModuleEndDevice = moduleEndDevice,
            ModuleEndPort = moduleEndPort,
            MotorEndDevice = motorEndDevice,
            MotorEndPort = motorEndPort,
            CableConnectorsConfiguration = cableConnectorsConfiguration,
            Comment = string.Empty,
            Articles = connectionArticles,
            IsGenerated = false,
            CreationTime = _dateTimeProvider.UtcNow
        };

        _dqAdapter.AddDriveCliqConnection(connection);
    }

    /// <summary>
    /// Keeps the endpoints, ports, articles and cable configuration from the current Topology and
    /// changes only the comment. Because endpoints and ports stay the same, a generated connection
    /// stays marked as generated.
    /// </summary>
    public void UpdateConnection(string id, string comment)
    {
        ValidatedDriveCliqConnection connection = Topology.Connections.FirstOrDefault(x => x.Id.Equals(id));
        if (connection == null)
        {
            return;
        }

        UpdateConnection(id, connection.ModuleEndDevice, connection.ModuleEndPort, connection.MotorEndDevice, connection.MotorEndPort, connection.Articles, connection.CableConnectorsConfiguration, comment);
    }

    public void UpdateConnection(string id, DriveCliqEndpoint moduleEndDevice, Port moduleEndPort, DriveCliqEndpoint motorEndDevice, Port motorEndPort, IReadOnlyList<DriveCliqConnectionArticle> connectionArticles,  CableConnectorsConfiguration cableConnectorsConfiguration, string comment)
    {
        // Looks up the connection in the last read Topology, not in the adapter; an id missing
        // from that snapshot is ignored.
        ValidatedDriveCliqConnection connection = Topology.Connections.FirstOrDefault(x => x.Id.Equals(id));
        if (connection == null)
        {
            return;
        }

        // Only endpoints and ports count as a change, compared with != on the objects; articles,
        // cable configuration and comment do not.
        bool hasDataChanged = moduleEndDevice != connection.ModuleEndDevice ||
                               moduleEndPort != connection.ModuleEndPort ||
                               motorEndDevice != connection.MotorEndDevice ||
                               motorEndPort != connection.MotorEndPort;

        // Id and CreationTime are kept. Example: a generated connection whose article list is
        // replaced stays generated, but moving its motor end to another port sets IsGenerated to
        // false. A manual connection never becomes generated.
        var updatedConnection = new DriveCliqConnection
        {
            Id = connection.Id,
            ModuleEndDevice = moduleEndDevice,
            ModuleEndPort = moduleEndPort,
            MotorEndDevice = motorEndDevice,
            MotorEndPort = motorEndPort,
            CableConnectorsConfiguration = cableConnectorsConfiguration,
            Comment = comment,
            Articles = connectionArticles,
            IsGenerated = connection.IsGenerated && !hasDataChanged,
            CreationTime = connection.CreationTime
        };

        _dqAdapter.UpdateDriveCliqConnection(connection.Id, updatedConnection);
    }

    public void DeleteConnection(string id)
    {
        _dqAdapter.DeleteDriveCliqConnection(id);
    }

    public void DeleteAllConnections()
    {
        _dqAdapter.DeleteAllDriveCliqConnections();
    }

    /// <summary>
    /// Ignores the event when no strategy is set or it has no result yet. Otherwise both properties
    /// are replaced before TopologyChanged fires, so handlers see the new data.
    /// </summary>
    private void UpdateTopology()
    {
        if (_getTopologyStrategy == null || _getTopologyStrategy.ServiceResult == null)
        {
            return;
        }

        Availability = _getTopologyStrategy.ServiceResult.Availability;
        Topology = _getTopologyStrategy.ServiceResult.Topology;
        TopologyChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Feeds the current endpoints and connections to the generate strategy and does nothing when
    /// no adapter is selected. The result returns through OnGenerateTopologyResultChanged.
    /// </summary>
    public void GenerateTopology()
    {
        _generateTopologyStrategy?.RaiseInputChanged(Topology.Endpoints, Topology.Connections);
    }

    public ICmcExport CreateCmcExport()
    {
        // With no adapter selected, the export is created for an empty sub-node id.
        string subNodeId = _dqAdapter?.ParentId ?? string.Empty;
        return _cmcExportFactory.Create(subNodeId);
    }

    public ICableProvider CreateCableProvider()
    {
        // Passes a null id when no adapter is selected.
        return _cableProviderFactory.Create(_dqAdapter?.Id);
    }

    /// <summary>
    /// Saves the generated connections, together with the hubs created for them, through the
    /// adapter; a missing result is ignored.
    /// </summary>
    private void OnGenerateTopologyResultChanged(object sender, EventArgs e)
    {
        var result = _generateTopologyStrategy?.ServiceResult;
        if (result == null)
        {
            return;
        }

        _dqAdapter?.SaveDriveCliqConnectionsAndHubs(result.Connections, result.CreatedHubs);
    }

    /// <summary>
    /// Writes the recommended cable result back to the adapter as connections; a missing result is
    /// ignored.
    /// </summary>
    private void OnGetRecommendedCablesResultChanged(object sender, EventArgs e)
    {
        var recommendedCables = _getRecommendedDQCablesStrategy?.ServiceResult;
        if (recommendedCables == null)
        {
            return;
        }

        _dqAdapter?.SaveDriveCliqConnections(recommendedCables);
    }

    public void SetAllRecommendedCables()
    {
        _getRecommendedDQCablesStrategy?.RaiseInputChanged(Topology.Endpoints, Topology.Connections);
    }

    /// <summary>
    /// Sends the same input as SetAllRecommendedCables plus one connection id, and the result is
    /// saved through OnGetRecommendedCablesResultChanged in the same way.
    /// </summary>
    public void SetRecommendedCable(string connectionId)
    {
        _getRecommendedDQCablesStrategy?.RaiseInputChanged(Topology.Endpoints, Topology.Connections, connectionId);
    }
}
