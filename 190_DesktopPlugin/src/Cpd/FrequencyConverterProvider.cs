/*
 * Feeds the frequency converters of the project's axes to line-side device consumers. It turns
 * each converter's graph device into an ILineSideDevice and sends change or remove events through
 * the notifier. SetGraph must be called first: the notification handlers throw without a graph,
 * and collection yields nothing. Subscribe registers for converter creation and removal at
 * project-group level. For each converter with a line-side connection, it also registers for that
 * converter's axis portfolio and product changes. Notify keeps those subscriptions current and
 * then maps portfolio and product notifications to device events.
 */
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.CPD.LineSideDevices;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Project.Infrastructure.Interfaces.Notifications;
using Desktop.Common.Infrastructure.Commons;

namespace Desktop.Plugin.Cpd
{
    internal sealed class FrequencyConverterProvider : IDeviceProvider, IChangeNotifiable
    {
        /// <summary>
        /// Links a converter to the axis it was registered under, so unsubscribing can release both
        /// observer registrations. Record value equality means identical pairs occupy one HashSet
        /// slot.
        /// </summary>
        private sealed record FreqConvInfo(string AxisId, string FreqConvId);
        private readonly IReadOnlyProject _project;
        private readonly IDBAdapterForFreqConv _fcDbAdapter;
        private readonly ICpdNotifier _notifier;
        private readonly IConfigurator _configurator;
        private readonly ISizerGlobalization _globalization;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IChangeObserver _changeObserver;
        private IReadOnlyGraph? _graph;
        /// <summary>
        /// Holds one entry per converter subscribed through SubscribeToFrequencyConverter.
        /// Unsubscribe empties it, and a deletion notification removes the matching entry.
        /// </summary>
        private readonly HashSet<FreqConvInfo> _subscriptions;

        public string DeviceTypeId => Guids4Plugin.FrequencyConverterDeviceTypeId.ToString();

        public FrequencyConverterProvider(IReadOnlyProject project, IDBAdapterForFreqConv fcDbAdapter, IConfigurator configurator, ISizerGlobalization globalization, ICpdNotifier notifier, IConfigInputBuilderFactory configInputBuilderFactory, IChangeObserver changeObserver)
        {
            _project = project;
            _fcDbAdapter = fcDbAdapter;
            _configurator = configurator;
            _globalization = globalization;
            _notifier = notifier;
            _configInputBuilderFactory = configInputBuilderFactory;
            _changeObserver = changeObserver;
            _subscriptions = [];
        }

        public void SetGraph(IReadOnlyGraph graph)
        {
            _graph = graph;
        }

        public void Subscribe()
        {
            // Only converters with a selected base-type order number are collected here. Of those,
            // only the ones whose articles carry at least one line-side logical connection get
            // per-converter registrations.
            foreach (var device in CollectRelevantFrequencyConverters())
            {
                if (device.GetAllArticles().SelectMany(x => x.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId)).Any())
                {
                    SubscribeToFrequencyConverter(device.Id);
                }
            }

            // Registers even when no converter qualified, so converters created later are still
            // picked up by Notify.
            _changeObserver.Register(this, _project.GetProjectGroupId(), [ProjectNotifications.FrequencyConverterCreatedOrRemoved]);
        }

        public void Unsubscribe()
        {
            _changeObserver.UnRegisterAll(this);
            _subscriptions.Clear();
        }

        private void SubscribeToFrequencyConverter(string freqConvId)
        {
            // Looks up the owning axis once and stores it. Removal can then unregister the axis id
            // even after the device is gone.
            var freqConvInfo = new FreqConvInfo(_project.GetAxisIdByDevice(freqConvId), freqConvId);
            _changeObserver.Register(this, freqConvInfo.AxisId, [CommonNotificationId.AxisPortfolioPreSelectionChanged.NumericValue]);
            _changeObserver.Register(this, freqConvInfo.FreqConvId, [(int)ConverterNotifications.ProductChanged]);
            _subscriptions.Add(freqConvInfo);
        }

        private void UnsubscribeFromFrequencyConverter(string freqConvId)
        {
            // An id that was never subscribed finds nothing and returns without touching the
            // observer.
            var subscription = _subscriptions.FirstOrDefault(x => x.FreqConvId == freqConvId);
            if (subscription is null)
                return;
            _changeObserver.UnRegister(this, subscription.AxisId);
            _changeObserver.UnRegister(this, subscription.FreqConvId);
            _subscriptions.Remove(subscription);
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            foreach (var entry in notifications.CollectObjectExistenceEntries(ProjectNotifications.FrequencyConverterCreatedOrRemoved))
            {
                // Created converters are subscribed directly, without the line-side connection
                // check applied in Subscribe.
                if (entry.ChangeType == ObjectChangeType.Created)
                {
                    SubscribeToFrequencyConverter(entry.ChangedObjectId);
                }
                if(entry.ChangeType == ObjectChangeType.Deleted)
                {
                    UnsubscribeFromFrequencyConverter(entry.ChangedObjectId);
                }
            }

            // Portfolio and product changes are taken from the same notification set, whether or
            // not a matching subscription existed before this call.
            HandlePortfolioChanges(notifications);
            HandleDeviceChanges(notifications);
        }

        private void HandlePortfolioChanges(IEnumerable<OccurredNotifications> notifications)
        {
            var axisIds = notifications.CollectObjectIds(CommonNotificationId.AxisPortfolioPreSelectionChanged.NumericValue);
            foreach (var axisId in axisIds)
            {
                OnPortfolioChanged(axisId);
            }
        }

        private void HandleDeviceChanges(IEnumerable<OccurredNotifications> notifications)
        {
            var freqConvIds = notifications.CollectObjectIds((int)ConverterNotifications.ProductChanged);
            foreach (var freqConvId in freqConvIds)
            {
                OnDeviceChanged(freqConvId);
            }
        }

        private void OnPortfolioChanged(string axisId)
        {
            // Without SetGraph the device cannot be resolved, so this fails rather than silently
            // dropping the event.
            if (_graph is null)
                throw new InvalidOperationException();

            var axis = _project.GetAxis(axisId);
            // The axis id from the notification is resolved to its converter, because the graph
            // device is keyed by converter id.
            var freqConv = axis.GetFrequencyConverter();
            var device = _graph.GetDevice(freqConv.Id);

            var lineSideDevice = ToLineSideDevice(device);
            if (lineSideDevice is null)
                return;

            // A converter that still has a base type is reported as changed. Otherwise consumers
            // are told to remove it.
            if (lineSideDevice.HasBaseType())
                _notifier.NotifyChange(new LinesideEventArgs(lineSideDevice));
            else
                _notifier.NotifyRemove(new LinesideEventArgs(lineSideDevice));
        }

        private void OnDeviceChanged(string freqConvId)
        {
            if (_graph is null)
                throw new InvalidOperationException();
            var device = _graph.GetDevice(freqConvId);
            var lineSideDevice = ToLineSideDevice(device);
            if (lineSideDevice is not null)
            {
                if (lineSideDevice.HasBaseType())
                {
                    _notifier.NotifyChange(new LinesideEventArgs(lineSideDevice));
                }
                else
                {
                    _notifier.NotifyRemove(new LinesideEventArgs(lineSideDevice));
                }
            }
        }

        public ILineSideDevice? ToLineSideDevice(IReadOnlyDevice device)
        {
            // The device's group id is used as the axis id, tying the graph device back to the
            // project axis and its converter.
            var axisId = device.GetGroup().Id;

            var axis = _project.GetAxis(axisId);
            var freqConv = axis.GetFrequencyConverter();

            var primaryArticle = freqConv.GetArticles().FirstOrDefault(item => item.Type == ArticleType.PrimaryProduct);
            // A primary article whose Type is UNKNOWN produces no line-side device;
            // ToLineSideDevices filters out these nulls.
            if (primaryArticle.Type == ArticleType.UNKNOWN)
                return null;

            // First throws if no container article has an Mlfb equal to the separated order number
            // of the primary article.
            var primaryAccessor = device.GetContainers().SelectMany(x => x.GetArticles()).First(x => x.Mlfb == primaryArticle.OrderNumberWithSeparators);
            var freqConvCableDevice = new LineSideDevice
            {
                Accessor = primaryAccessor,
                LineSideDeviceType = LineSideDeviceType.FrequencyConverter
            };

            // This early return yields a device carrying only the accessor and type, so callers'
            // HasBaseType check decides what to report.
            if (string.IsNullOrEmpty(primaryArticle.OrderNumber))
            {
                return freqConvCableDevice; // No BaseType is selected
            }

            var portfolioData = axis.GetPortfolioSelectionData();

            // Both ratings stay 0 when the database has no converter with this order number.
            var ratedCurrent = 0d;
            var ratedPower = 0d;
            var fcData = _fcDbAdapter.GetFrequencyConvertersWithMatchingOrderNumber(primaryArticle.OrderNumber);
            if (fcData.Any())
            {
                // With several matches, the largest values are taken. For example, rated powers of
                // 0.0055 and 0.0075 give 0.0075, then 7.5 after scaling.
                ratedCurrent = fcData.Max(x => x.ElectricalData.RatedCurrent.Value);
                ratedPower = fcData.Max(x => x.ElectricalData.RatedPower.Value) * 1000; //MW to kW
            }

            // The with-expression copies the accessor and device type from the partial device and
            // fills in the electrical and site data.
            var cableDevice = freqConvCableDevice with
            {
                NameOfSeries = freqConv.GetSelectedBaseTypeProductFamily(),
                Mlfb = primaryArticle.OrderNumberWithSeparators,
                Phases = portfolioData.Phases,
                LineFrequency = portfolioData.Frequency,
                LineVoltage = portfolioData.StandardVoltageOfSupplySystem.Value,
                MaxAmbientTemperature = portfolioData.Temperature4FrequencyConverter,
                MaxInstallationAltitude = portfolioData.Altitude4FrequencyConverter,
                InstallationLocation = portfolioData.GetInstallationLocation(),       
                RatedCurrent = ratedCurrent,
                RatedPower = ratedPower,
                HasProtectionDevices = GetStateOfProtectiveDevices(axisId)
            };
            return cableDevice;
        }

        private HasProtectionDeviceState GetStateOfProtectiveDevices(string axisId)
        {
            // Builds configuration input for the axis in the current culture and passes its order
            // numbers and context on to the configurator. Null-conditional access lets a missing
            // input flow through as nulls.
            var configInput = _configInputBuilderFactory.GetFreqConvInputBuilder(axisId, null, _globalization.GetCurrentCulture()).CreateConfigInput();
            var serviceInput = new ConfigurationEngineServiceInput(configInput?.OrderNumbers, configInput?.ConfigContext, _globalization.GetCurrentCulture());

            object? state = default;
            var configStatus = _configurator.GetStatus(serviceInput, CancellationToken.None);
            // The result is null when the status or its consequence is missing, and false when the
            // key is absent.
            var getConsequenceState = configStatus?.ConfigurationConsequence?.PrimaryConsequenceDictionary.TryGetValue(ConfigurationConsequenceList.IsProtectiveDevice, out state);

            // Any result other than true, including null, is reported as Unknown rather than No.
            if (getConsequenceState != true)
            {
                return HasProtectionDeviceState.Unknown;
            }

            // A found consequence value is cast to bool, so Yes or No follows directly from it.
            return (bool)state! ? HasProtectionDeviceState.Yes : HasProtectionDeviceState.No;

        }

        private IEnumerable<IReadOnlyDevice> CollectRelevantFrequencyConverters()
        {
            // Returning empty keeps Subscribe and ToLineSideDevices harmless before SetGraph.
            // Neither of them throws like the handlers do.
            if (_graph is null)
                return [];

            // The query is deferred, so the axes and _graph are read each time the result is
            // enumerated.
            return _project.GetAxes()
                .Select(axis => axis.GetFrequencyConverter())
                .Where(fc => fc is not null)
                .Where(fc => !string.IsNullOrEmpty(fc.GetSelectedBaseTypeOrderNumber()))
                .Select(fc => _graph.GetDevice(fc!.Id));
        }

        public IEnumerable<ILineSideDevice> ToLineSideDevices()
        {
            // Null conversions are dropped; the null-forgiving operator matches the non-nullable
            // return type.
            return CollectRelevantFrequencyConverters()
                .Select(ToLineSideDevice)
                .Where(x => x is not null)!;
        }
    }
}
