namespace Desktop.DQ.Infrastructure.Broker.EventManagers.MultiAxis;

using System;
using System.Collections.Generic;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;

using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Project.Infrastructure.Adapter.Interfaces;

/// <summary>
///     An <see cref="IEventSubscriptionManager" /> that establishes an event based subscription
///     based on the availability of drive cliq in a multi-axis node.
/// </summary>
/// <remarks>
///     Its purpose is to encapsulate the event based subscription part of the relevant
///     changes to a <see cref="Desktop.DQ.Infrastructure.Broker.Subscriptions.MultiAxis.DriveCliqMultiAxisAvailabilitySubscription" />.
/// </remarks>
internal sealed class AvailabilityEventManager : IEventSubscriptionManager, IChangeNotifiable
{
    private readonly IReadonlyControlUnitAdapter _cuAdapter;
    private readonly IChangeObserver _changeObserver;

    private readonly HashSet<int> _controlUnitNotifications =
    [
        90106 // Leading unit changed
    ];

    private readonly HashSet<int> _controlElectronicsNotifications =
    [
        90003 // Existence of ControlUnit was changed
    ];

    /// <summary>
    ///     Initializes a new instance of the <see cref="AvailabilityEventManager" /> class.
    /// </summary>
    /// <param name="cuId">The ID of an <see cref="IReadonlyControlUnitAdapter" />.</param>
    /// <param name="project">The <see cref="IReadOnlyProject" /> used to identify the <see cref="IReadonlyControlUnitAdapter" />.</param>
    /// <param name="changeObserver">
    ///     The observer instance that notifies of any changes in the product model's objects.
    /// </param>
    /// <seealso cref="IReadonlyControlUnitAdapter" />
    public AvailabilityEventManager(string cuId, IReadOnlyProject project, IChangeObserver changeObserver)
    {
        // A null project leaves the adapter null, and Register then fails when reading its Id.
        _cuAdapter = project?.ControlElectronics.GetControlUnit(cuId);
        _changeObserver = changeObserver;
    }

    /// <inheritdoc />
    public event EventHandler? InputChanged;

    /// <inheritdoc />
    public void Register()
    {
        _changeObserver.Register(this, _cuAdapter.Id, _controlUnitNotifications);
        // Watching the control unit's parent catches the control unit being removed or added,
        // which changes availability.
        _changeObserver.Register(this, _cuAdapter.ParentId, _controlElectronicsNotifications);
    }

    /// <inheritdoc />
    public void Unregister()
    {
        _changeObserver.UnRegisterAll(this);
    }

    /// <inheritdoc />
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Every notification raises InputChanged unfiltered, since both watched sets concern
        // availability directly.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
