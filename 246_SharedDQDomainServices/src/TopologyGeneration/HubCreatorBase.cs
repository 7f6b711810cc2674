/*
 * Produces at most one DMC20 hub for a topology state when the derived class's IsHubNeeded check
 * says one is needed, and turns created hubs back into endpoints that can join the topology.
 * CreateHubs reads the hub's order number from the control-electronics database, names the hub
 * from the hub names already among the endpoints, and stamps it with the current UTC time and a
 * generated temporary id. ToEndpoints maps each hub onto an endpoint and keeps only those the
 * injected completers manage to fill. Both methods are lazy iterators, so nothing runs until their
 * results are enumerated.
 */
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.Extensions;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainServices.Commons;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.DomainServices.TopologyGeneration;

public abstract class HubCreatorBase : IHubCreator
{
    private readonly IHubPropertyProvider _hubPropertyProvider;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IDBAdapterForControlElectronics _ceDbAdapter;
    private readonly IEnumerable<IDriveCliqEndpointCompleter> _endpointCompleters;

    protected HubCreatorBase(IHubPropertyProvider hubPropertyProvider, IDateTimeProvider dateTimeProvider,
        IDBAdapterForControlElectronics ceDbAdapter, IEnumerable<IDriveCliqEndpointCompleter> endpointCompleters)
    {
        _hubPropertyProvider = hubPropertyProvider;
        _dateTimeProvider = dateTimeProvider;
        _ceDbAdapter = ceDbAdapter;
        _endpointCompleters = endpointCompleters;
    }

    /// <summary>
    /// Yields nothing when the state or its endpoints are null, when no hub is needed, or when the
    /// DMC20 database entry is missing or its order number is null or empty; otherwise yields
    /// exactly one hub whose Id is empty.
    /// </summary>
    public virtual IEnumerable<DriveCliqHub> CreateHubs(TopologyState state)
    {
        if (state?.Endpoints == null || !IsHubNeeded(state))
        {
            yield break;
        }

        var orderNumber = _ceDbAdapter.GetDriveCliqHubData(DriveCliqHubType.DMC20.ToString())?.OrderNumber;

        if (string.IsNullOrEmpty(orderNumber))
        {
            yield break;
        }

        yield return new DriveCliqHub(string.Empty, CreateName(state.Endpoints), orderNumber, DriveCliqHubType.DMC20,
            string.Empty)
        {
            CreationTime = _dateTimeProvider.UtcNow,
            TemporaryId = _hubPropertyProvider.GenerateTemporaryId()
        };
    }

    public IEnumerable<DriveCliqEndpoint> ToEndpoints(IEnumerable<DriveCliqHub> hubs)
    {
        if (hubs == null)
        {
            yield break;
        }

        foreach (var hub in hubs)
        {
            // The temporary id wins when set, so a hub from CreateHubs, whose Id is empty, carries
            // its generated temporary id into the endpoint.
            var endpoint = new DriveCliqEndpoint
            {
                Id = !string.IsNullOrEmpty(hub.TemporaryId) ? hub.TemporaryId : hub.Id,
                EndpointName = hub.Name,
                EndpointDevice = hub.Type.ToEndpointDevice(),
                OrderNumber = hub.OrderNumber,
                CreationTime = hub.CreationTime,
                State = EndpointState.Complete
            };

            // Hubs for which TryFillEndpoint returns false are skipped, so the output can be
            // shorter than the input.
            if (_endpointCompleters.TryFillEndpoint(endpoint, out var completed))
            {
                yield return completed;
            }
        }
    }

    private string CreateName(IEnumerable<DriveCliqEndpoint> endpoints)
    {
        // Only endpoints whose device counts as a hub contribute names, and the provider derives
        // the next consecutive name from them.
        var hubNames = endpoints.Where(x => x.EndpointDevice.IsHub()).Select(hub => hub.EndpointName).ToArray();
        return _hubPropertyProvider.GetConsecutiveHubName(hubNames);
    }

    /// <summary>
    /// Also called by TopologyGeneratorBase before each CreateHubs call to decide whether the state
    /// must be rebuilt.
    /// </summary>
    public abstract bool IsHubNeeded(TopologyState state);
}
