namespace Desktop.DQ.Infrastructure.Broker.EventManagers.MultiAxis;

using System;
using System.Collections.Generic;
using System.Linq;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;

using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

/// <summary>
///     An <see cref="IEventSubscriptionManager" /> that establishes an event based subscription
///     based on the arrangement of drive cliq in a multi-axis node.
/// </summary>
/// <remarks>
///     Its purpose is to encapsulate the event based subscription part of the relevant
///     changes to a <see cref="Desktop.DQ.Infrastructure.Broker.Subscriptions.MultiAxis.DriveCliqMultiAxisArrangementSubscription" />.
/// </remarks>
internal sealed class ArrangementEventManager : IEventSubscriptionManager, IChangeNotifiable
{
    private readonly IReadOnlyProject _project;
    private readonly IReadonlyControlUnitAdapter _cuAdapter;
    private readonly IChangeObserver _changeObserver;

    private readonly HashSet<int> _controlUnitNotifications =
    [
        90101 // Topology changed
    ];

    private readonly HashSet<int> _projectNotifications =
    [
        15013 // ObjectExistence changed
    ];

    private readonly HashSet<int> _dcLinkNotifications =
    [
        80014, // LineModulePlacementInfo changed
        80001 // Existence changed
    ];

    /// <summary>
    /// Every DC link in the project is tracked, each tagged with whether it touches this control
    /// unit, so HasRelevantInputChanged can filter its notifications.
    /// </summary>
    private readonly HashSet<DcLink> _dclinks;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ArrangementEventManager" /> class.
    /// </summary>
    /// <param name="deviceId">The ID of an <see cref="IReadonlyControlUnitAdapter" />.</param>
    /// <param name="project">The <see cref="IReadOnlyProject" /> used to identify the <see cref="IReadonlyControlUnitAdapter" />.</param>
    /// <param name="changeObserver">
    ///     The observer instance that notifies of any changes in the product model's objects.
    /// </param>
    /// <seealso cref="IReadonlyControlUnitAdapter" />
    public ArrangementEventManager(string deviceId, IReadOnlyProject project, IChangeObserver changeObserver)
    {
        _project = project;
        _cuAdapter = _project.ControlElectronics.GetControlUnit(deviceId);
        _changeObserver = changeObserver;

        // Starts empty; it is filled only by Register or a structural notification.
        _dclinks = [];
    }

    /// <inheritdoc />
    public event EventHandler? InputChanged;

    /// <inheritdoc />
    public void Register()
    {
        _changeObserver.Register(this, _cuAdapter.Id, _controlUnitNotifications);
        // Project-level existence changes catch DC links being added or removed anywhere in the
        // project.
        _changeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications);

        UpdateDcLinks();
    }

    /// <inheritdoc />
    public void Unregister()
    {
        _changeObserver.UnRegisterAll(this);

        _dclinks.Clear();
    }

    private void UpdateDcLinks()
    {
        // Old DC link registrations are dropped before the set is rebuilt, so a removed DC link
        // stops notifying.
        UnregisterDcLinks();

        // Axis and line module ids are enumerated lazily and re-read for each DC link inside the
        // projection below.
        IEnumerable<string> axisIds = _cuAdapter.GetAxisPropertyContainers()
            .Select(x => x.ItemId);
        IEnumerable<string> lineModuleIds = _cuAdapter.GetLineModulePropertyContainers()
            .Select(x => x.ItemId);

        IEnumerable<DcLink> dcLinks = _project.GetDCLinksInProject().Select(dcLink =>
        {
            // A DC link is relevant when it holds any line module of this control unit or has any
            // of its axes assigned.
            bool isRelevantDcLink = dcLink.GetLineModules().Any(lm =>
                                        lineModuleIds.Contains(lm.Id)) ||
                                    dcLink.GetAssignedAxes()
                                        .Any(axisId =>
                                            axisIds.Contains(axisId));

            return new DcLink(dcLink.Id, isRelevantDcLink);
        });

        RegisterDcLinks(dcLinks);
    }

    private void RegisterDcLinks(IEnumerable<DcLink> dcLinks)
    {
        foreach (DcLink dcLink in dcLinks)
        {
            _changeObserver.Register(this, dcLink.Id, _dcLinkNotifications);

            _dclinks.Add(dcLink);
        }
    }

    private void UnregisterDcLinks()
    {
        foreach (DcLink dcLink in _dclinks)
        {
            _changeObserver.UnRegister(this, dcLink.Id);
        }

        _dclinks.Clear();
    }

    /// <inheritdoc />
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Topology, object existence and DC link existence changes can alter which DC links exist
        // or belong to this node, so the tracked set is rebuilt before relevance is judged.
        if (notifications.ContainsAnyNotifications(
                new[]
                {
                    90101, // Topology changed
                    15013, // ObjectExistence changed
                    80001, // Existence changed
                    80014 // LineModulePlacementInfo changed
                }))
        {
            UpdateDcLinks();
        }

        if (HasRelevantInputChanged(notifications))
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private bool HasRelevantInputChanged(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Ids of objects created or removed in the project are checked along with the notifying
        // objects' own ids; the project group id is excluded because it only carries the existence
        // entries.
        return notifications.CollectObjectExistenceEntries(15013)
            .Select(x => x.ChangedObjectId)
            .Concat(notifications.Select(x => x.ObjectId))
            .Where(x => x != _project.GetProjectGroupId())
            .Any(id =>
                _dclinks.FirstOrDefault(x => x.Id == id)?.IsRelevant ?? true);
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }

    private sealed record DcLink(string Id, bool IsRelevant);
}
