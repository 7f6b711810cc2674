namespace Desktop.DQ.Infrastructure.Broker.EventManagers;

using System;
using System.Collections.Generic;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;

using Shared.Common.Infrastructure.Commons.ChangeListener;

/// <summary>
///     An <see cref="IEventSubscriptionManager" /> that establishes an
///     event based subscription based on a drive cliq device topology.
/// </summary>
/// <remarks>
///     Its purpose is to encapsulate the event based subscription part of
///     the relevant changes to any
///     <see cref="Desktop.Common.Infrastructure.Commons.ObservableObject.SubscriptionBase" />.
/// </remarks>
internal sealed class TopologyEventManager : IEventSubscriptionManager, IChangeNotifiable
{
    private readonly string _deviceId;
    private readonly IChangeObserver _changeObserver;

    private readonly IEventSubscriptionManager _endpointCollectionEventManager;
    private readonly IEventSubscriptionManager? _arrangementEventManager;
    private readonly IEventSubscriptionManager? _availabilityEventManager;

    /// <summary>
    /// Only the drive cliq topology change of the device itself is watched here; finer-grained
    /// changes come from the child managers.
    /// </summary>
    private readonly HashSet<int> _driveCliqNotifications =
    [
        91001 // Topology changed
    ];

    /// <summary>
    ///     Initializes a new instance of the <see cref="TopologyEventManager" /> class.
    /// </summary>
    /// <param name="deviceId">
    ///     The id of the device corresponding to the drive cliq endpoint.
    /// </param>
    /// <param name="changeObserver">
    ///     The observer instance that notifies of any changes in the product model's objects.
    /// </param>
    /// <param name="endpointCollectionEventManager">
    ///     The drive cliq endpoint collection <see cref="IEventSubscriptionManager" />
    ///     to establish a subscription with.
    /// </param>
    /// <param name="arrangementEventManager">
    ///     The optional drive cliq arrangement <see cref="IEventSubscriptionManager" />
    ///     to establish a subscription with.
    /// </param>
    /// <param name="availabilityEventManager">
    ///     The optional drive cliq availability <see cref="IEventSubscriptionManager" />
    ///     to establish a subscription with.
    /// </param>
    public TopologyEventManager(
        string deviceId,
        IChangeObserver changeObserver,
        IEventSubscriptionManager endpointCollectionEventManager,
        IEventSubscriptionManager? arrangementEventManager,
        IEventSubscriptionManager? availabilityEventManager)
    {
        _deviceId = deviceId;
        _changeObserver = changeObserver;

        _endpointCollectionEventManager = endpointCollectionEventManager;
        _arrangementEventManager = arrangementEventManager;
        _availabilityEventManager = availabilityEventManager;
    }

    /// <inheritdoc />
    public event EventHandler? InputChanged;

    /// <inheritdoc />
    public void Register()
    {
        // Registering on the observer first means a topology change on the device is reported even
        // when every optional child is absent.
        _changeObserver.Register(this, _deviceId, _driveCliqNotifications);

        if (_endpointCollectionEventManager is not null)
        {
            // The handler is attached before Register so a notification raised during the child's
            // registration is not lost.
            _endpointCollectionEventManager
                .InputChanged += OnRelevantInputChanged;
            _endpointCollectionEventManager.Register();
        }

        if (_arrangementEventManager is not null)
        {
            _arrangementEventManager
                .InputChanged += OnRelevantInputChanged;
            _arrangementEventManager.Register();
        }

        if (_availabilityEventManager is not null)
        {
            _availabilityEventManager
                .InputChanged += OnRelevantInputChanged;
            _availabilityEventManager.Register();
        }
    }

    /// <inheritdoc />
    public void Unregister()
    {
        // UnRegisterAll drops every registration of this instance, so it must stay paired with the
        // single Register call above.
        _changeObserver.UnRegisterAll(this);

        if (_endpointCollectionEventManager is not null)
        {
            // Detaching the handler before the child unregisters keeps a late child event from
            // reaching listeners of a torn-down manager.
            _endpointCollectionEventManager.InputChanged -= OnRelevantInputChanged;
            _endpointCollectionEventManager.Unregister();
        }

        if (_arrangementEventManager is not null)
        {
            _arrangementEventManager
                .InputChanged -= OnRelevantInputChanged;
            _arrangementEventManager.Unregister();
        }

        if (_availabilityEventManager is not null)
        {
            _availabilityEventManager
                .InputChanged -= OnRelevantInputChanged;
            _availabilityEventManager.Unregister();
        }
    }

    /// <inheritdoc />
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Any notification from the device is treated as relevant; the notification set is not
        // inspected.
        OnRelevantInputChanged(this, EventArgs.Empty);
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }

    private void OnRelevantInputChanged(object? sender, EventArgs e)
    {
        // The original sender is forwarded, so listeners can tell which child reported the change.
        InputChanged?.Invoke(sender, e);
    }
}
