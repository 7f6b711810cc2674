/*
 * Supplies line-side device descriptions for drive-system motors and keeps listeners informed as
 * they change. Subscribe selects drive-system axes whose motor has a selected base type and puts
 * per-motor watches (20106 on the axis, 30000 on the motor) on those with line-side logical
 * connections. It also registers on the project group for 5001, which CpdChangeSetObserver raises
 * when drive-system connections appear or vanish. Notify adds or drops per-motor watches from the
 * 5001 entries, then rebuilds the affected devices and sends change or remove events through the
 * notifier. SetGraph must run before Subscribe, or no motors are found and later change handling
 * throws.
 */
using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Desktop.Plugin.Cpd;

/// <inheritdoc cref="IDeviceProvider" />
internal sealed class DriveSystemProvider : IDeviceProvider, IChangeNotifiable
{
    private readonly IReadOnlyProject _project;
    private readonly IDBAdapterForFreqConv _fcDbAdapter;
    private readonly IConfigurator _configurator;
    private readonly ISizerGlobalization _globalization;
    private readonly ICpdNotifier _notifier;
    private readonly IChangeObserver _changeObserver;
    private IReadOnlyGraph? _graph;
    /// <summary>
    /// One entry per watched motor, pairing it with its axis so that both registrations can be
    /// undone later.
    /// </summary>
    private readonly HashSet<DriveSystemInfo> _subscriptions;

    /// <inheritdoc />
    public string DeviceTypeId => Guids4Plugin.DriveSystemDeviceTypeId.ToString();

    public DriveSystemProvider(IReadOnlyProject project, IDBAdapterForFreqConv fcDbAdapter, IConfigurator configurator, ISizerGlobalization globalization, ICpdNotifier notifier, IChangeObserver changeObserver)
    {
        _project = project;
        _notifier = notifier;
        _fcDbAdapter = fcDbAdapter;
        _configurator = configurator;
        _globalization = globalization;
        _changeObserver = changeObserver;
        _subscriptions = [];
    }

    public void SetGraph(IReadOnlyGraph graph)
    {
        _graph = graph;
    }

    public void Subscribe()
    {
        // Empty while no graph is set, in which case only the project-group registration below is
        // made.
        var driveSystems = CollectRelevantMotors();
        foreach (var driveSystem in driveSystems)
        {
            // Only motors that already have a line-side connection are watched now; others are
            // picked up later through Created entries of notification 5001.
            var hasLineSideConnection = driveSystem
                .GetAllArticles()
                .SelectMany(x => x.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId))
                .Any();
            if (hasLineSideConnection)
            {
                SubscribeToDriveSystem(driveSystem.Id);
            }
        }

        _changeObserver.Register(this, _project.GetProjectGroupId(), [5001]);
    }

    public void Unsubscribe()
    {
        _changeObserver.UnRegisterAll(this);
        _subscriptions.Clear();
    }

    private void SubscribeToDriveSystem(string motorId)
    {
        // The axis id is looked up from the motor device id. Axis notifications (20106) lead to
        // OnPortfolioChanged and motor notifications (30000) lead to OnDeviceChanged.
        var subscriber = new DriveSystemInfo(_project.GetAxisIdByDevice(motorId), motorId);
        _changeObserver.Register(this, subscriber.AxisId, [20106]);
        _changeObserver.Register(this, subscriber.MotorId, [30000]);
        _subscriptions.Add(subscriber);
    }

    private void UnsubscribeFromDriveSystem(string motorId)
    {
        var subscriber = _subscriptions.FirstOrDefault(x => x.MotorId == motorId);
        // FirstOrDefault yields null for an unknown motor id, so such ids are ignored.
        if (subscriber != default)
        {
            _changeObserver.UnRegister(this, subscriber.AxisId);
            _changeObserver.UnRegister(this, subscriber.MotorId);
            _subscriptions.Remove(subscriber);
        }
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Created entries start per-motor watches and Deleted entries end them, before the change
        // notifications of the same batch are handled.
        foreach (var objectEntry in notifications.CollectObjectExistenceEntries(5001))
        {
            if (objectEntry.ChangeType is ObjectChangeType.Created)
            {
                SubscribeToDriveSystem(objectEntry.ChangedObjectId);
            }

            if (objectEntry.ChangeType is ObjectChangeType.Deleted)
            {
                UnsubscribeFromDriveSystem(objectEntry.ChangedObjectId);
            }
        }

        this.HandlePortfolioChanges(notifications);
        this.HandleDeviceChanges(notifications);
    }

    private void HandlePortfolioChanges(IEnumerable<OccurredNotifications> notifications)
    {
        foreach (var axisId in notifications.CollectObjectIds(20106))
        {
            this.OnPortfolioChanged(axisId);
        }
    }

    private void HandleDeviceChanges(IEnumerable<OccurredNotifications> notifications)
    {
        foreach (var motorId in notifications.CollectObjectIds(30000))
        {
            this.OnDeviceChanged(motorId);
        }
    }

    /// <summary>
    /// The axis is resolved to its motor's graph device and rebuilt. No event is sent when no
    /// converter can be determined; a device without a base type is reported as removed, otherwise
    /// as changed.
    /// </summary>
    private void OnPortfolioChanged(string axisId)
    {
        if (_graph is null)
        {
            throw new InvalidOperationException();
        }

        var axis = _project.GetAxis(axisId);
        var converter = axis.GetMotor();
        var driveSystem = this.ToLineSideDevice(_graph.GetDevice(converter.Id));

        if (driveSystem is null)
        {
            return;
        }
        else if (driveSystem.HasBaseType())
        {
            _notifier.NotifyChange(new LinesideEventArgs(driveSystem));
        }
        else
        {
            _notifier.NotifyRemove(new LinesideEventArgs(driveSystem));
        }
    }

    /// <summary>
    /// Does the same as OnPortfolioChanged, but starting from a motor id.
    /// </summary>
    private void OnDeviceChanged(string motorId)
    {
        if (_graph is null)
        {
            throw new InvalidOperationException();
        }

        var driveSystem = this.ToLineSideDevice(_graph.GetDevice(motorId));
        if (driveSystem is null)
        {
            return;
        }
        else if (driveSystem.HasBaseType())
        {
            _notifier.NotifyChange(new LinesideEventArgs(driveSystem));
        }
        else
        {
            _notifier.NotifyRemove(new LinesideEventArgs(driveSystem));
        }
    }

    public ILineSideDevice? ToLineSideDevice(IReadOnlyDevice device)
    {
        // The device's group id is used as the axis id.
        var axisId = device.GetGroup().Id;
        var axis = _project.GetAxis(axisId);
        var motor = axis.GetMotor();
        var fc = GetFreqConvOrderNumber(axis, motor);
        // An UNKNOWN type means neither the motor's converter container nor the configuration
        // engine produced a converter.
        if (fc.Type == ArticleType.UNKNOWN)
        {
            return null;
        }

        // The accessor is the device article whose Mlfb equals the motor's primary product order
        // number; First throws if there is none.
        var motorMlfb = motor.GetArticlesFromMotorContainer().First(x => x.Type == ArticleType.PrimaryProduct).OrderNumberWithSeparators;
        var driveSystemAccessor = device.GetContainers().SelectMany(x => x.GetArticles()).First(x => x.Mlfb == motorMlfb);
        var deviceBuilder = new LineSideDevice
        {
            Accessor = driveSystemAccessor,
            LineSideDeviceType = LineSideDeviceType.FrequencyConverter,
        };

        // The converter type is known but has no order number, so only the accessor and device
        // type are filled in.
        if (string.IsNullOrEmpty(fc.OrderNumber))
        {
            return deviceBuilder;
        }

        var portfolioSelectionData = axis.GetPortfolioSelectionData();
        var mlfb = fc.OrderNumberWithSeparators;
        double currentRating = 0;
        double powerRating = 0;
        var freqConvs = _fcDbAdapter.GetFrequencyConvertersWithMatchingOrderNumber(fc.OrderNumber);
        // Ratings take the maximum over all matching converters, and power is scaled by 1000, so
        // 0.75 becomes 750. With no match both stay 0 and NameOfSeries is null.
        if (freqConvs.Any())
        {
            currentRating = freqConvs.Max(x => x.ElectricalData.RatedCurrent.Value);
            powerRating = freqConvs.Max(x => x.ElectricalData.RatedPower.Value * 1000);
        }

        // The with-expression copies the builder and adds line data from the axis's portfolio
        // selection; the voltage is cast from a nullable value.
        return deviceBuilder with
        {
            NameOfSeries = freqConvs.FirstOrDefault()?.GeneralData.Series,
            Mlfb = mlfb,
            InstallationLocation = LineSideInstallationLocation.Unknown,
            Phases = portfolioSelectionData.Phases,
            LineFrequency = portfolioSelectionData.Frequency,
            LineVoltage = (double)portfolioSelectionData.StandardVoltageOfSupplySystem!,
            MaxAmbientTemperature = portfolioSelectionData.Temperature4FrequencyConverter,
            MaxInstallationAltitude = portfolioSelectionData.Altitude4FrequencyConverter,
            RatedCurrent = currentRating,
            RatedPower = powerRating,
            HasProtectionDevices = HasProtectionDeviceState.Yes,
        };
    }

    private ArticleWithQuantity GetFreqConvOrderNumber(IReadOnlyAxis axis, IReadOnlyMotor motor)
    {
        // The motor's converter container for drive systems is tried first; the configuration
        // engine is only queried when that gives no primary product.
        var fc = motor.GetArticlesFromConverterContainer4DriveSystem().FirstOrDefault(item => item.Type is ArticleType.PrimaryProduct);
        if (fc.Type == ArticleType.UNKNOWN)
        {
            var orderNumbers = motor.GetOrderNumbersForConfiguration();
            var contextParameters = new ConfigContext(axis.GetDriveSystemMotorConfigContextParameters());
            var input = new ConfigurationEngineServiceInput(orderNumbers, contextParameters, _globalization.GetCurrentCulture(), null, null, null, null);
            var processResult = _configurator.GetStatus(input);
            object? orderNumber = null;
            // The TryGetValue result is discarded; orderNumber stays null when there is no
            // consequence or no converter entry.
            _ = processResult.ConfigurationConsequence?.PrimaryConsequenceDictionary.TryGetValue(ConfigurationConsequenceList.FrequencyConverter, out orderNumber);
            if (orderNumber is string mlfb)
            {
                // The configurator's order number becomes a primary product with quantity 1.
                fc = new ArticleWithQuantity(mlfb, ArticleType.PrimaryProduct, 1);
            }
        }

        return fc;
    }

    private IEnumerable<IReadOnlyDevice> CollectRelevantMotors()
    {
        // Keeps drive-system axes whose motor exists and has a non-empty selected base type order
        // number, and maps each to its graph device.
        return _graph is null ? [] : _project.GetAxes()
            .Where(axis => axis.IsAxis4DriveSystem())
            .Select(axis => axis.GetMotor())
            .Where(motor => motor is not null)
            .Where(motor => !string.IsNullOrEmpty(motor.GetSelectedBaseTypeOrderNumber()))
            .Select(motor => _graph.GetDevice(motor.Id));
    }

    /// <summary>
    /// Devices that yield no converter come back as null and are dropped.
    /// </summary>
    public IEnumerable<ILineSideDevice> ToLineSideDevices() => CollectRelevantMotors().Select(ToLineSideDevice).Where(x => x is not null);

    Type IChangeNotifiable.GetType() => GetType();

    private sealed record DriveSystemInfo(string AxisId, string MotorId);
}
