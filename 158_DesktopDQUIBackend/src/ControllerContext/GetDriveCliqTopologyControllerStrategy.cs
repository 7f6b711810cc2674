/*
 * Supplies the topology search with a topology provider for one DQ adapter and turns events from a
 * topology subscription manager, created for that adapter's id, into input-change notifications.
 * When the manager could not be created, registering and unregistering do nothing. The result
 * starts as an empty result object, so ServiceResult is non-null before the first search returns.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DQ.Infrastructure.Broker.EventManagers;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqTopology;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using System;

namespace Desktop.DQ.UI.Backend.ControllerContext;

public sealed class GetDriveCliqTopologyControllerStrategy : DQControllerStrategy<GetDriveCliqTopologyInput, GetDriveCliqTopologyResult>,
    IGetDriveCliqTopologyControllerStrategy
{
    private readonly IReadOnlyDriveCliqAdapter _dqAdapter;
    private readonly IDQTopologyProviderFactory _topologyProviderFactory;
    private readonly IEventSubscriptionManager _topologyEventManager;

    private GetDriveCliqTopologyResult _serviceResult;
    public GetDriveCliqTopologyResult ServiceResult
    {
        get => _serviceResult;
        private set
        {
            _serviceResult = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    public event EventHandler ResultChanged;

    public GetDriveCliqTopologyControllerStrategy(IReadOnlyDriveCliqAdapter dqAdapter, IDQTopologyProviderFactory topologyProviderFactory,
        IDQEventSubscriptionManagerFactory eventManagerFactory)
    {
        _dqAdapter = dqAdapter;
        _topologyProviderFactory = topologyProviderFactory;
        // A null factory leaves the manager null, and a null adapter passes a null id to the
        // factory.
        _topologyEventManager = eventManagerFactory?.CreateTopologyEventSubscriptionManager(dqAdapter?.Id);
        _serviceResult = new GetDriveCliqTopologyResult();
    }

    public override void RegisterForEvents()
    {
        if (_topologyEventManager != null)
        {
            // The handler is attached before Register, so no event raised by registration is
            // missed.
            _topologyEventManager.InputChanged += OnRelevantInputChanged;
            _topologyEventManager.Register();
        }
    }

    public override void UnregisterFromEvents()
    {
        if (_topologyEventManager != null)
        {
            // Detach mirrors RegisterForEvents, so calling Unregister without a prior Register
            // still only touches a null-checked manager.
            _topologyEventManager.InputChanged -= OnRelevantInputChanged;
            _topologyEventManager.Unregister();
        }
    }

    public override GetDriveCliqTopologyInput GetInputData()
    {
        return new GetDriveCliqTopologyInput
        {
            TopologyProvider = _topologyProviderFactory.Create(_dqAdapter?.Id)
        };
    }

    public override void SetSearchServiceResult(GetDriveCliqTopologyResult result)
    {
        ServiceResult = result;
    }

    private void OnRelevantInputChanged(object sender, EventArgs e)
    {
        RaiseInputChanged();
    }
}
