namespace Desktop.DQ.Infrastructure.Broker.EventManagers.SingleAxis;

using System;
using System.Collections.Generic;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Project.Infrastructure.Adapter.Interfaces;

/// <summary>
///     An <see cref="IEventSubscriptionManager" /> that establishes an event based subscription
///     to the drive cliq devices connected as endpoints to a drive cliq node.
/// </summary>
/// <remarks>
///     Its purpose is to encapsulate the event based subscription part of the relevant
///     changes to a <see cref="Desktop.DQ.Infrastructure.Broker.Subscriptions.SingleAxis.DriveCliqEndpointCollectionSubscription" />.
/// </remarks>
internal sealed class EndpointCollectionEventManager : IEventSubscriptionManager, IChangeNotifiable
{
    private readonly IReadOnlyAxis? _axisAdapter;
    private readonly IChangeObserver _changeObserver;

    private AxisComponents? _axisComponents;

    private readonly HashSet<int> _axisNotifications =
    [
        20008 // FrequencyConverter changed
    ];

    private readonly HashSet<int> _cableNotifications =
    [
        50010 // Cable targets changed
    ];

    private readonly HashSet<int> _freqConvNotifications =
    [
        40001 // Device changed
    ];

    private readonly HashSet<int> _motorNotifications =
    [
        30011 // Motor changed
    ];

    private readonly HashSet<int> _alienMotorNotifications =
    [
        31010 // AlienMotor changed
    ];

    /// <summary>
    ///     Initializes a new instance of the <see cref="EndpointCollectionEventManager" /> class.
    /// </summary>
    /// <remarks>
    ///     Passing a drive cliq ID to this constructor will have no effect,
    ///     so this is expected to be used with an <see cref="IReadOnlyAxis" /> ID.
    /// </remarks>
    /// <param name="freqConvId">The ID of an <see cref="IReadOnlyAxis" />.</param>
    /// <param name="project">The <see cref="IReadOnlyProject" /> used to identify the <see cref="IReadOnlyAxis" />.</param>
    /// <param name="changeObserver">
    ///     The observer instance that notifies of any changes in the product model's objects.
    /// </param>
    /// <seealso cref="IReadOnlyAxis" />
    public EndpointCollectionEventManager(
        string freqConvId,
        IReadOnlyProject project,
        IChangeObserver changeObserver)
    {
        // If the project is null or has no axis for the id, the adapter stays null and Register
        // will throw on the null-forgiving access.
        _axisAdapter = project?.GetAxisByDevice(freqConvId);
        _changeObserver = changeObserver;
    }

    /// <inheritdoc />
    public event EventHandler? InputChanged;

    /// <inheritdoc />
    public void Register()
    {
        // Frequency converter and cable target changes on the axis can swap which components
        // belong to it, so both sets are watched on the axis id.
        _changeObserver.Register(this, _axisAdapter!.Id, _axisNotifications);
        _changeObserver.Register(this, _axisAdapter.Id, _cableNotifications);

        RegisterAxisComponents();
    }

    /// <inheritdoc />
    public void Unregister()
    {
        _changeObserver.UnRegisterAll(this);

        // Clearing the snapshot lets a later Register start from the axis's current components.
        _axisComponents = null;
    }

    private void RegisterAxisComponents()
    {
        // Component ids are captured so exactly these items can be unregistered when the axis's
        // assignments change; each id is null when the axis has no such component.
        _axisComponents = new AxisComponents(
            _axisAdapter!.GetFrequencyConverter()?.Id,
            _axisAdapter.GetMotor()?.Id,
            _axisAdapter.GetAlienMotor()?.Id);

        _changeObserver.Register(this, _axisComponents.FreqConvId, _freqConvNotifications);
        _changeObserver.Register(this, _axisComponents.MotorId, _motorNotifications);
        _changeObserver.Register(this, _axisComponents.AlienMotorId, _alienMotorNotifications);
    }

    private void UnregisterAxisComponents()
    {
        if (_axisComponents is null)
        {
            return;
        }

        _changeObserver.UnRegister(this, _axisComponents.FreqConvId);
        _changeObserver.UnRegister(this, _axisComponents.MotorId);
        _changeObserver.UnRegister(this, _axisComponents.AlienMotorId);

        _axisComponents = null;
    }

    /// <inheritdoc />
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Unregister first so the old converter or motor stops reporting before the new ones are
        // subscribed; without this, stale components would keep raising InputChanged.
        UnregisterAxisComponents();
        RegisterAxisComponents();

        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }

    private sealed record AxisComponents(string? FreqConvId, string? MotorId, string? AlienMotorId);
}
