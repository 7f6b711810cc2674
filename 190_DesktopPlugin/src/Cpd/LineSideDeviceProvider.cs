/*
 * Exposes devices to the lineside host by delegating to three per-type providers keyed by device
 * type id. SetDependencies must run first to build the providers, and SetTSTServices must supply
 * the services container before Initialize pushes its graph into every provider. Deinitialize
 * clears that graph again. Each provider is built with a reference to this object, whose
 * NotifyChange and NotifyRemove raise the public events. Lookups resolve an id through the cached
 * graph and hand the device to the provider matching its type id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.CPD.LineSideDevices;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Globalization;
using static Desktop.Plugin.Cpd.CpdNotifications;

namespace Desktop.Plugin.Cpd;

internal sealed class LineSideDeviceProvider : ILineSideDeviceProvider, ICpdNotifier
{
    private IBackendServiceContainer _tstServiceContainer;
    private IReadOnlyGraph _graph;

    private IProject _project;

    /// <summary>
    /// Null until SetDependencies runs, so the loops and lookups below fail if called before it.
    /// </summary>
    private IReadOnlyDictionary<string, IDeviceProvider> _deviceProviders;

    public string Source => "Sizer";

    public bool CanCreateLineSideDevice => true;

    public event EventHandler<LinesideEventArgs> LineSideDeviceChanged;
    public event EventHandler<LinesideEventArgs> LineSideDeviceRemoved;

    public void NotifyChange(LinesideEventArgs eventArgs) => LineSideDeviceChanged?.Invoke(this, eventArgs);

    public void NotifyRemove(LinesideEventArgs eventArgs) => LineSideDeviceRemoved?.Invoke(this, eventArgs);

    public void SetDependencies(IProject project, IDBAdapterForFreqConv fcDbAdapter,
        IDBAdapterForLineModules lmDbAdapter, IConfigurator configurator,
        ISizerGlobalization globalization, IConfigInputBuilderFactory configInputBuilderFactory,
        IChangeObserver changeObserver, ILineModuleDataFactory lineModuleDataFactory, IDCLinkForLineModuleFactory dcLinkDataFactory)
    {
        _project = project;

        var fcProvider = new FrequencyConverterProvider(_project,
            fcDbAdapter,
            configurator,
            globalization,
            this
            , configInputBuilderFactory
            , changeObserver);

        var lmProvider =
            new LineModuleProvider(_project, lmDbAdapter, lineModuleDataFactory, this, changeObserver, dcLinkDataFactory);

        var driveSystemProvider = new DriveSystemProvider(_project, fcDbAdapter,
            configurator,
            globalization,
           this, changeObserver);

        // The dictionary initializer throws ArgumentException if two providers report the same
        // DeviceTypeId, so the three type ids must be distinct.
        var deviceProviders = new Dictionary<string, IDeviceProvider>()
        {
            { fcProvider.DeviceTypeId, fcProvider },
            { lmProvider.DeviceTypeId, lmProvider },
            { driveSystemProvider.DeviceTypeId, driveSystemProvider }
        };

        _deviceProviders = deviceProviders;
    }

    public void SetTSTServices(IBackendServiceContainer tstServiceContainer)
    {
        _tstServiceContainer = tstServiceContainer;
    }

    public void Initialize()
    {
        // Needs SetTSTServices to have run first; the graph cached here is what GetLineSideDevice
        // reads.
        _graph = _tstServiceContainer.Graph;
        SetGraphInProviders(_graph);
    }

    public void Deinitialize()
    {
        // With the graph cleared, GetLineSideDevice throws InvalidOperationException until
        // Initialize runs again.
        _graph = null;
        SetGraphInProviders(null);
    }

    private void SetGraphInProviders(IReadOnlyGraph graph)
    {
        foreach (var deviceProvider in _deviceProviders.Values)
        {
            deviceProvider.SetGraph(graph);
        }
    }

    public void SubscribeToDevices()
    {
        foreach (var deviceProvider in _deviceProviders.Values)
        {
            deviceProvider.Subscribe();
        }
    }

    public void UnsubscribeFromDevices()
    {
        foreach (var deviceProvider in _deviceProviders.Values)
        {
            deviceProvider.Unsubscribe();
        }
    }

    public ILineSideDevice GetLineSideDevice(string id)
    {
        if (_graph == null)
        {
            throw new InvalidOperationException();
        }

        var lsDevice = _graph.GetDevice(id);

        // An id that is not a device is looked up as an article, and the device of the article's
        // parent container is used instead.
        if (lsDevice == null)
        {
            var article = _graph.GetArticle(id);
            var container = article.GetParentContainer();
            lsDevice = container.GetDevice();
        }

        // Throws KeyNotFoundException when the device's type id matches none of the registered
        // providers.
        return _deviceProviders[lsDevice.DeviceType.DeviceTypeId].ToLineSideDevice(lsDevice);
    }

    /// <summary>
    /// SelectMany is deferred, so each provider's ToLineSideDevices runs only when the result is
    /// enumerated.
    /// </summary>
    public IEnumerable<ILineSideDevice> GetLineSideDevices() =>
        _deviceProviders.Values.SelectMany(x => x.ToLineSideDevices());

    /// <summary>
    /// Adds the new axis to the first project group; with no groups the group id passed on is null.
    /// </summary>
    public IReadOnlyAccessor CreateLineSideDevice(IGraph graph) =>
        _project.CreateAxisInGroupWithinTransaction(_project.GetGroups().FirstOrDefault()?.GroupID, graph);
}

internal static class PortfolioSelectionDataExtensions
{
    /// <summary>
    /// Null data yields Unknown. A single-axis drive counts as inside the cabinet unless it is
    /// central-cabinet mounted, e.g. single axis with CentralCabinetMounted gives OutsideCabinet.
    /// Every other drive type counts as outside.
    /// </summary>
    public static LineSideInstallationLocation GetInstallationLocation(this PortfolioSelectionData portfolioData)
    {
        if (portfolioData == null)
        {
            return LineSideInstallationLocation.Unknown;
        }

        if (portfolioData.AxisDriveType.IsSingleAxis())
        {
            if (portfolioData.Installation != PortfolioInstallation.CentralCabinetMounted)
            {
                return LineSideInstallationLocation.InsideCabinet;
            }

            return LineSideInstallationLocation.OutsideCabinet;
        }

        return LineSideInstallationLocation.OutsideCabinet;
    }
}
