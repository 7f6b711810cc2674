/*
 * Keeps the endpoints and connections that callers push in, marks the inputs NotValid and raises
 * an input change, then builds a cable-recommendation input with a cable provider for one device.
 * The input state starts as Waiting, and this class sets it only to Waiting or NotValid. Service
 * results are merged back onto the stored connections by CreationTime.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.Infrastructure.Commons;
using Shared.DQ.ApplicationServices.SS_GetRecommendedDQCables;
using Shared.DQ.DomainModel;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DQ.UI.Backend.ControllerContext;

public sealed class GetRecommendedDQCablesControllerStrategy : DQControllerStrategy<GetRecommendedDQCablesInput, GetRecommendedDQCablesResult>,
    IGetRecommendedDQCablesControllerStrategy
{
    private readonly string _deviceId;
    private readonly IDQCableProviderFactory _cableProviderFactory;

    private ValidationState _stateOfInputs;
    private DriveCliqEndpoint[] _endpoints;
    private DriveCliqConnection[] _connections;
    private string[] _connectionsToUpdate;
    private DriveCliqConnection[] _serviceResult;

    public DriveCliqConnection[] ServiceResult
    {
        get => _serviceResult;
        // The setter is public, so outside code can also replace the result and fire
        // ResultChanged.
        set
        {
            _serviceResult = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    public event EventHandler ResultChanged;

    public GetRecommendedDQCablesControllerStrategy(string deviceId, IDQCableProviderFactory cableProviderFactory)
    {
        _deviceId = deviceId;
        _cableProviderFactory = cableProviderFactory;
        _serviceResult = [];
        _endpoints = [];
        _connections = [];
        _connectionsToUpdate = [];
        _stateOfInputs = ValidationState.Waiting;
    }

    public override ValidationState GetStateOfInputs()
    {
        return _stateOfInputs;
    }

    public void RaiseInputChanged(IEnumerable<DriveCliqEndpoint> endpoints,
                                  IEnumerable<DriveCliqConnection> connections,
                                  string connectionToUpdate)
    {
        // A null sequence becomes an empty array, and ToArray copies it, so later changes to the
        // caller's collection do not reach the stored input.
        _endpoints = endpoints?.ToArray() ?? [];
        _connections = connections?.ToArray() ?? [];
        // Always a one-element array holding the given id, even when that id is null.
        _connectionsToUpdate = [connectionToUpdate];

        _stateOfInputs = ValidationState.NotValid;

        RaiseInputChanged();
    }

    public void RaiseInputChanged(IEnumerable<DriveCliqEndpoint> endpoints,
                                  IEnumerable<DriveCliqConnection> connections)
    {
        _endpoints = endpoints?.ToArray() ?? [];
        _connections = connections?.ToArray() ?? [];
        // Without a specific id, every connection is listed for update.
        _connectionsToUpdate = [.. _connections.Select(x => x.Id)];

        _stateOfInputs = ValidationState.NotValid;

        RaiseInputChanged();
    }

    public override GetRecommendedDQCablesInput GetInputData()
    {
        return new GetRecommendedDQCablesInput()
        {
            Endpoints = _endpoints,
            AllConnections = _connections,
            ConnectionsToUpdate = _connectionsToUpdate,
            CableProvider = _cableProviderFactory.Create(_deviceId),
        };
    }

    public override void SetSearchServiceResult(GetRecommendedDQCablesResult result)
    {
        // The result keeps the order of the stored connections and swaps in an updated one when
        // CreationTime matches, the first match winning; for stored A(t1), B(t2) and updated
        // [B'(t2)] it gives [A, B'], and updated entries that match no stored connection are
        // dropped.
        ServiceResult = [.. _connections.Select(connection => result.UpdatedConnections
                                                                    .FirstOrDefault(x => x.CreationTime == connection.CreationTime) ?? connection)];
    }
}
