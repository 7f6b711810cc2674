/*
 * Exposes the project's line modules as line-side devices and tells listeners when they change.
 * After SetGraph supplies the device graph, Subscribe registers with the change observer for each
 * line module that has line-side logical connections. It also registers once on the project group
 * for DC-link creation and removal. Notify adjusts those registrations, then rebuilds each
 * modified line module's device and reports it through the notifier as changed or removed. Each
 * conversion takes the DC link's first line module and its primary article, reads ratings from the
 * line-module database, and reads voltage, frequency, phases and ambient limits from the DC link's
 * dimensioning data.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Cyravex.Plugin;
using Shared.Base;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.CPD.LineSideDevices;
using Shared.Project.Infrastructure.Interfaces.Notifications;
using GuidPool = Shared.Base.GuidPool;

namespace Desktop.Plugin.Cpd;

internal sealed class LineModuleProvider : IDeviceProvider, IChangeNotifiable
{
    private readonly IReadOnlyProject _project;
    private readonly IDBAdapterForLineModules _adapterForLineModules;
    private readonly ILineModuleDataFactory _lineModuleDataFactory;
    private readonly ICpdNotifier _notifier;
    private readonly IChangeObserver _changeObserver;
    private readonly IDCLinkForLineModuleFactory _dcLinkDataFactory;
    /// <summary>
    /// Ids registered for per-module notifications. UnsubscribeFromLineModule uses it to skip ids
    /// that were never registered, and Unsubscribe empties it.
    /// </summary>
    private readonly HashSet<string> _subscriptions;

    /// <summary>
    /// Null until SetGraph is called. While it is null, collection yields nothing and
    /// OnDeviceChanged throws.
    /// </summary>
    private IReadOnlyGraph? _graph;

    public string DeviceTypeId => GuidPool.Guids4Plugin.LineModuleDeviceTypeId.ToString();

    public LineModuleProvider(
        IReadOnlyProject project,
        IDBAdapterForLineModules adapterForLineModules,
        ILineModuleDataFactory lineModuleDataFactory,
        ICpdNotifier notifier,
        IChangeObserver changeObserver,
        IDCLinkForLineModuleFactory dcLinkDataFactory)
    {
        _project = project;
        _adapterForLineModules = adapterForLineModules;
        _lineModuleDataFactory = lineModuleDataFactory;
        _notifier = notifier;
        _changeObserver = changeObserver;
        _dcLinkDataFactory = dcLinkDataFactory;

        _subscriptions = [];
    }

    public void SetGraph(IReadOnlyGraph graph)
    {
        _graph = graph;
    }

    /// <summary>
    /// Call SetGraph first: without a graph no per-module registrations are made, but the
    /// project-group registration below still happens.
    /// </summary>
    public void Subscribe()
    {
        foreach (var device in CollectRelevantLineModules())
        {
            // Only modules with at least one article carrying a logical connection on the
            // line-side connection id get per-module notifications.
            if (device.GetAllArticles().SelectMany(x => x.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId)).Any())
            {
                SubscribeToLineModule(device.Id);
            }
        }

        _changeObserver.Register(this,
                                 _project.GetProjectGroupId(),
                                 new HashSet<int> { ProjectNotifications.DcLinkCreatedOrRemoved });
    }

    public void Unsubscribe()
    {
        // Drops every registration of this instance, including the project-group one, so the
        // tracking set is cleared to match.
        _changeObserver.UnRegisterAll(this);
        _subscriptions.Clear();
    }

    private void SubscribeToLineModule(string lineModuleId)
    {
        _changeObserver.Register(this,
                                 lineModuleId,
                                 new HashSet<int>
                                 {
                                     (int)LineModuleNotifications.LineModule_ModifiedChanged,
                                     (int)LineModuleNotifications.LineModuleAccessoriesChanged
                                 });

        // The set ignores repeated ids, so registering the same id twice leaves one entry.
        _subscriptions.Add(lineModuleId);
    }

    private void UnsubscribeFromLineModule(string lineModuleId)
    {
        if (_subscriptions.Contains(lineModuleId))
        {
            _changeObserver.UnRegister(this, lineModuleId);
            _subscriptions.Remove(lineModuleId);
        }
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // A Created entry registers the changed object's id. A Deleted entry unregisters it only
        // if it is tracked. Other change types are ignored here.
        foreach (var objectExistenceEntry in notifications.CollectObjectExistenceEntries(ProjectNotifications.DcLinkCreatedOrRemoved))
        {
            if (objectExistenceEntry.ChangeType == ObjectChangeType.Created)
            {
                SubscribeToLineModule(objectExistenceEntry.ChangedObjectId);
            }

            if (objectExistenceEntry.ChangeType == ObjectChangeType.Deleted)
            {
                UnsubscribeFromLineModule(objectExistenceEntry.ChangedObjectId);
            }
        }

        HandleDeviceChanges(notifications);
    }

    private void HandleDeviceChanges(IEnumerable<OccurredNotifications> notifications)
    {
        // Only LineModule_ModifiedChanged ids are acted on, and each id leads to one rebuild and
        // one notification.
        foreach (var lineModuleId in notifications.CollectObjectIds((int)LineModuleNotifications.LineModule_ModifiedChanged))
        {
            OnDeviceChanged(lineModuleId);
        }
    }

    private void OnDeviceChanged(string lineModuleId)
    {
        if (_graph == null)
        {
            throw new InvalidOperationException();
        }

        var device = ToLineSideDevice(_graph.GetDevice(lineModuleId));
        var eventArg = new LinesideEventArgs(device);

        // FillDetails sets Mlfb only when the primary article has an order number, so a module
        // without one is reported as removed rather than changed.
        if (device.HasBaseType())
        {
            _notifier.NotifyChange(eventArg);
        }
        else
        {
            _notifier.NotifyRemove(eventArg);
        }
    }

    public ILineSideDevice ToLineSideDevice(IReadOnlyDevice device)
    {
        // The graph device's group id serves as the DC link id. First throws if that DC link has
        // no line module.
        var dcLinkId = device.GetGroup().Id;
        var dcLink = _project.GetDCLinkById(dcLinkId);
        var lineModule = dcLink.GetLineModules().First();
        var primaryArticle = lineModule.GetArticles().FirstOrDefault(item => item.Type == ArticleType.PrimaryProduct);
        var lineSideDevice = new LineSideDevice
        {
            Accessor = device,
            LineSideDeviceType = LineSideDeviceType.LineModule
        };
        return FillDetails(lineSideDevice, dcLink.Id, lineModule, primaryArticle);
    }

    private IEnumerable<IReadOnlyDevice> CollectRelevantLineModules()
    {
        if (_graph == null)
        {
            return Enumerable.Empty<IReadOnlyDevice>();
        }

        return _project.GetDCLinksInProject()
                       .SelectMany(dcLink => dcLink.GetLineModules())
                       .Where(lm => !string.IsNullOrEmpty(lm.GetSelectedBaseTypeOrderNumber()))
                       .Select(lm => _graph.GetDevice(lm.Id));
    }

    private LineSideDevice FillDetails(
        LineSideDevice device,
        string dcLinkId,
        IReadOnlyLineModule lineModule,
        ArticleWithQuantity primaryArticle)
    {
        // Without an order number the device comes back with only Accessor and type set, so Mlfb
        // stays empty.
        if (string.IsNullOrEmpty(primaryArticle.OrderNumber))
        {
            return device;
        }

        var dimSpecProvider = _dcLinkDataFactory.GetDimSpecProvider(dcLinkId);
        var supplySystem = dimSpecProvider.SupplySystem;
        double ratedPower = 0;
        double ratedCurrent = 0;
        var verifyCandidate = _adapterForLineModules.GetLineModuleByOrderNumber(primaryArticle.OrderNumber);
        // If the order number is not in the line-module database, power and current stay 0.
        // Otherwise the stored rated power is scaled by 1000 (55 becomes 55000), and the DC-link
        // current is used as stored.
        if (verifyCandidate != null)
        {
            ratedPower = verifyCandidate.ElectricalData.RatedPower.Value * 1000.0;
            ratedCurrent = verifyCandidate.ElectricalData.DcLinkCurrent.Value;
        }

        var ambientConditions = dimSpecProvider.AmbientConditions;
        // The with expression returns a copy with the details applied. Location is always inside
        // the cabinet and HasProtectionDevices is always No.
        return device with
        {
            NameOfSeries = lineModule.GetSelectedBaseTypeProductFamily(),
            Mlfb = primaryArticle.OrderNumberWithSeparators,
            InstallationLocation = LineSideInstallationLocation.InsideCabinet,
            RatedPower = ratedPower,
            RatedCurrent = ratedCurrent,
            MaxInstallationAltitude = ambientConditions.InstallationAltitude,
            MaxAmbientTemperature = ambientConditions.AmbientTemperature,
            LineVoltage = supplySystem.GetVoltageFromStandardSupplySystemEnum(),
            LineFrequency = supplySystem.GetFrequencyFromStandardSupplySystemEnum(),
            Phases = supplySystem.GetPhasesFromStandardSupplySystemEnum(),
            HasProtectionDevices = HasProtectionDeviceState.No
        };
    }

    /// <summary>
    /// Runs lazily, so nothing is read until iteration, and each new enumeration starts positions
    /// again at 0.
    /// </summary>
    public IEnumerable<ILineSideDevice> ToLineSideDevices()
    {
        if (_graph == null)
        {
            yield break;
        }

        // Shared across all DC links so positions run on without gaps: two matching articles in
        // the first link and one in the second give positions 0, 1 and 2.
        var lmIndex = 0;
        foreach (var dcLink in _project.GetDCLinksInProject())
        {
            // Only the first line module of each DC link counts. Links without one, or without a
            // selected base type, are skipped.
            var lineModule = dcLink.GetLineModules().FirstOrDefault();

            if (lineModule == null || string.IsNullOrEmpty(lineModule.GetSelectedBaseTypeOrderNumber()))
            {
                continue;
            }

            var graphDevice = _graph.GetDevice(lineModule.Id);
            var primaryArticle = lineModule.GetArticles().FirstOrDefault(item => item.Type == ArticleType.PrimaryProduct);
            // One device is produced for each container article of the graph device whose Mlfb
            // equals the primary article's separated order number. A module with no such article
            // yields nothing.
            var supplememtaryArticles = graphDevice.GetContainers().SelectMany(x => x.GetArticles()).Where(x => x.Mlfb == primaryArticle.OrderNumberWithSeparators).ToList();
            foreach (var article in supplememtaryArticles)
            {
                var lineSideDevice = new LineSideDevice
                {
                    Accessor = article,
                    LineSideDeviceType = LineSideDeviceType.LineModule,
                    Position = lmIndex++,
                };
                yield return FillDetails(lineSideDevice, dcLink.Id, lineModule, primaryArticle);
            }
        }
    }

    /// <summary>
    /// Explicit interface member that returns the runtime type through object.GetType.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}

internal static class LineSideDeviceExtensions
{
    /// <summary>
    /// A device counts as having a base type only when its Mlfb is non-empty.
    /// </summary>
    public static bool HasBaseType(this ILineSideDevice device)
    {
        return !string.IsNullOrEmpty(device.Mlfb);
    }
}
