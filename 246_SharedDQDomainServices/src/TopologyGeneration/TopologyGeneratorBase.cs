/*
 * Drives topology generation: derived generators call GenerateResult with a connector factory,
 * which arranges the endpoints, builds a TopologyState (with lines derived from predefined
 * connections when there are any) and asks a connector strategy to connect each endpoint in turn.
 * Whenever the hub creator reports a hub is needed, hubs are created, converted to endpoints and
 * appended, the state is rebuilt and the queue restarts from the new endpoint list. Arranger, hub
 * creator, predefined connections, state and created hubs live in instance fields reset by
 * Initialize, so one instance cannot run two generations at once. The result holds the generated
 * connections with fresh timestamps plus the created hubs.
 */
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration;

public abstract class TopologyGeneratorBase : ITopologyGenerator
{
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IEndpointArrangerFactory _arrangerFactory;
    private readonly IHubCreatorFactory _hubCreatorFactory;
    /// <summary>
    /// Accumulates hubs across every state rebuild within one run; cleared in Initialize so hubs
    /// from an earlier run do not reach the result.
    /// </summary>
    private readonly List<DriveCliqHub> _createdHubs = [];
    private IEndpointArranger _arranger;
    private IHubCreator _hubCreator;
    private IReadOnlyList<DriveCliqConnection> _predefinedConnections;
    private TopologyState _state;

    protected TopologyGeneratorBase(IDateTimeProvider dateTimeProvider, IEndpointArrangerFactory arrangerFactory,
        IHubCreatorFactory hubCreatorFactory)
    {
        _dateTimeProvider = dateTimeProvider;
        _arrangerFactory = arrangerFactory;
        _hubCreatorFactory = hubCreatorFactory;
    }

    public abstract TopologyGeneratorResult Generate(IEnumerable<DriveCliqEndpoint> endpoints,
        IReadOnlyList<DriveCliqConnection> predefinedConnections, IDQArrangementInfoProvider arrangementInfoProvider,
        CancellationToken cancelToken);

    protected TopologyGeneratorResult GenerateResult(IEnumerable<DriveCliqEndpoint> endpoints,
        IReadOnlyList<DriveCliqConnection> predefinedConnections,
        IDQArrangementInfoProvider arrangementInfoProvider, IConnectorFactory connectorFactory,
        CancellationToken cancelToken)
    {
        Initialize(endpoints, predefinedConnections, arrangementInfoProvider);

        // The queue is a snapshot; after a rebuild it is replaced from the new state, so endpoints
        // already handled are visited again against that state.
        var queue = new Queue<DriveCliqEndpoint>(_state.Endpoints);

        while (queue.TryDequeue(out var endpoint))
        {
            cancelToken.ThrowIfCancellationRequested();

            // Endpoints that are already the motor end of a predefined connection keep it and are
            // not passed to a connector.
            if (IsConnectedAsPredefined(endpoint))
            {
                continue;
            }

            var connector = connectorFactory?.Create(endpoint);

            if (connector != null)
            {
                connector.Connect(endpoint, _state);
            }
            // Checked after every endpoint, connected or not, so a hub need arising from the
            // latest connection is handled before the next endpoint.
            if (ResetStateIfNeeded())
            {
                queue = new Queue<DriveCliqEndpoint>(_state.Endpoints);
            }
        }

        return new TopologyGeneratorResult
        {
            Connections = GetConnections(),
            CreatedHubs = [.. _createdHubs]
        };
    }

    private void Initialize(IEnumerable<DriveCliqEndpoint> endpoints,
        IReadOnlyList<DriveCliqConnection> predefinedConnections, IDQArrangementInfoProvider arrangementInfoProvider)
    {
        var controlUnit = endpoints.GetMainControlUnit();
        _arranger = _arrangerFactory.CreateForTopologyGeneration(controlUnit, arrangementInfoProvider);
        _hubCreator = _hubCreatorFactory.Create(controlUnit);
        _predefinedConnections = predefinedConnections ?? [];
        _state = CreateState(endpoints);
        _createdHubs.Clear();
        // Covers a state that needs a hub before any connection is made.
        ResetStateIfNeeded();
    }

    private TopologyState CreateState(IEnumerable<DriveCliqEndpoint> endpoints)
    {
        // Without an arranger the endpoints are copied into an array, so the input sequence is
        // enumerated once here.
        endpoints = _arranger?.Arrange(endpoints) ?? endpoints.ToArray();

        if (_predefinedConnections.Count > 0)
        {
            var lineDeterminator = new DriveCliqLineDeterminator();
            var lines = lineDeterminator.DetermineLines(endpoints, _predefinedConnections).ToArray();
            return new TopologyState(endpoints, lines);
        }

        return new TopologyState(endpoints);
    }

    private bool ResetStateIfNeeded()
    {
        // Without a hub creator this always returns false and generation runs without hubs.
        if (_hubCreator == null || !_hubCreator.IsHubNeeded(_state))
        {
            return false;
        }

        var hubs = _hubCreator.CreateHubs(_state).ToArray();
        _createdHubs.AddRange(hubs);
        var hubEndpoints = _hubCreator.ToEndpoints(hubs);
        var endpoints = _state.Endpoints.Concat(hubEndpoints);
        // The new state is built only from the endpoints and predefined connections, so
        // connections made on the old state are not carried over; the requeue in GenerateResult
        // connects them again.
        _state = CreateState(endpoints);
        return true;
    }

    private bool IsConnectedAsPredefined(DriveCliqEndpoint endpoint)
    {
        return _predefinedConnections.Any(x => x.MotorEndDevice == endpoint);
    }

    private DriveCliqConnection[] GetConnections()
    {
        var ticks = _dateTimeProvider.UtcNow.Ticks;

        // Each connection gets its own timestamp one tick apart, starting at the current UTC time:
        // three connections get ticks T, T+1 and T+2, preserving their order; the with expression
        // leaves the state's connections unchanged.
        var connections = _state.Connections.Select(connection => connection with
        {
            CreationTime = new DateTime(ticks++, DateTimeKind.Utc),
            IsGenerated = true
        }).ToArray();

        return connections;
    }
}
