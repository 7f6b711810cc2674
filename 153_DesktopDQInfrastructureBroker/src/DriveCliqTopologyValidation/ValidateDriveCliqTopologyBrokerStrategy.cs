/*
 * A per-device strategy that the broker's state machine drives for DRIVE-CLiQ topology validation.
 * It decides whether a calculation is needed and builds the input from a topology provider for the
 * adapter's id. It also attaches OnRelevantInputChanged to the device's topology event manager, so
 * that changes to the watched inputs reach the state machine. When no adapter is given, the
 * strategy never needs a calculation and subscribes to nothing.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons;
using Desktop.DQ.Infrastructure.Broker.EventManagers;
using Shared.Common.Infrastructure.Commons;
using Shared.DQ.ApplicationServices.VS_ValidateDriveCliqTopology;
using Shared.DQ.Infrastructure.Adapter.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;

namespace Desktop.DQ.Infrastructure.Broker.DriveCliqTopologyValidation;

public sealed partial class ValidateDriveCliqTopologyBrokerStrategy : BrokerStrategyBase<ValidateDriveCliqTopologyInput, ValidateDriveCliqTopologyResult>
{
    private readonly IDriveCliqAdapter _dqAdapter;
    private readonly IDQTopologyProviderFactory _topologyProviderFactory;
    private readonly IEventSubscriptionManager _topologyEventManager;

    /// <summary>
    /// Results go to the adapter's topology validator; a device without an adapter gets a state
    /// manager that keeps nothing and no event manager.
    /// </summary>
    public ValidateDriveCliqTopologyBrokerStrategy(IDriveCliqAdapter dqAdapter, IDQTopologyProviderFactory topologyProviderFactory, IDQEventSubscriptionManagerFactory eventManagerFactory)
        : base(dqAdapter?.TopologyValidator ?? new EmptyValidateDriveCliqTopologyBrokerStateManager())
    {
        _dqAdapter = dqAdapter;
        _topologyProviderFactory = topologyProviderFactory;
        // The manager is keyed by the adapter id and is null only when no adapter was passed. That
        // is why both the register and unregister paths check it.
        _topologyEventManager = dqAdapter == null ? null : eventManagerFactory.CreateTopologyEventSubscriptionManager(dqAdapter.Id);
    }

    public override void RegisterForEvents()
    {
        if (_topologyEventManager != null)
        {
            _topologyEventManager.InputChanged += OnRelevantInputChanged;
            _topologyEventManager.Register();
        }
    }
    
    public override void UnregisterFromEvents()
    {
        if (_topologyEventManager != null)
        {
            // Detaching mirrors RegisterForEvents, so a strategy can be registered again without
            // the handler being attached twice.
            _topologyEventManager.InputChanged -= OnRelevantInputChanged;
            _topologyEventManager.Unregister();
        }
    }

    public override bool IsCalculationNecessary()
    {
        // A device with no adapter, or whose adapter has a null or empty ParentId, needs no
        // calculation.
        return _dqAdapter != null && !string.IsNullOrEmpty(_dqAdapter.ParentId);
    }

    public override ValidationState GetStateOfInputs()
    {
        // Reports Failed no matter what the inputs are.
        return ValidationState.Failed;
    }

    public override ValidateDriveCliqTopologyInput GetInputData()
    {
        // The adapter must be non-null here, and each call creates a new topology provider for the
        // adapter's id.
        return new ValidateDriveCliqTopologyInput
        {
            TopologyProvider = _topologyProviderFactory.Create(_dqAdapter.Id)
        };
    }
}
