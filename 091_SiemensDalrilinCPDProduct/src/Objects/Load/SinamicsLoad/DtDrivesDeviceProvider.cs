/*
 * Finds drive devices in the graph by their device type id and turns each into a line-side device,
 * attaching the electrical load connected to it when one exists. The load is found by following
 * the drive's first line-side logical connection back to its source device, checking that this
 * device is an electrical load, and taking the first CPD load in its group. A drive becomes a
 * DtDrive, an EmptyDrive or nothing, depending on whether its first rack slot holds an article and
 * whether a load is connected. The provider also creates frequency-converter devices with
 * generated names and raises change and removal events for subscribers.
 */
using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;

public class DtDrivesDeviceProvider : IFrequencyConverterDeviceProvider
{
    private readonly IReadOnlyGraph m_Graph;
    private readonly ICpdCommonMainCircuitEnvironment m_MainCircuitEnvironment;
    private readonly IDeviceFactory m_DeviceFactory;
    private readonly INameService m_NameService;

    /// <inheritdoc/>
    public event EventHandler<LinesideEventArgs>? LineSideDeviceChanged;

    /// <inheritdoc/>
    public event EventHandler<LinesideEventArgs>? LineSideDeviceRemoved;

    /// <inheritdoc/>
    public string Source { get; } = "DTConfigurator";

    /// <inheritdoc/>
    public bool CanCreateLineSideDevice { get; } = true;

    /// <inheritdoc/>
    public DtDrivesDeviceProvider(IReadOnlyGraph graph, ICpdCommonMainCircuitEnvironment mainCircuitEnvironment, IDeviceFactory deviceFactory, INameService nameService)
    {
        m_Graph = graph;
        m_MainCircuitEnvironment = mainCircuitEnvironment;
        m_DeviceFactory = deviceFactory;
        m_NameService = nameService;
    }

    /// <inheritdoc/>
    public ILineSideDevice? GetLineSideDevice(string id)
    {
        ArgumentValidator.AssertNotNull(() => id);

        var device = m_Graph.GetDevice(id);
        // An unknown id, or one that belongs to a device that is not a drive, returns null instead
        // of throwing.
        if (device == null || device.DeviceType.DeviceTypeId != "Drives")
        {
            return null;
        }

        return GetDriveFromDevice(device);
    }

    /// <inheritdoc/>
    public IEnumerable<ILineSideDevice> GetLineSideDevices()
    {
        // Only devices whose type id is "Drives" are kept; drives that convert to null are skipped
        // when yielding.
        IReadOnlyDevice[] resultDevices = m_Graph.GetDevices().Where(device => device.DeviceType.DeviceTypeId == "Drives").ToArray();

        foreach (IReadOnlyDevice device in resultDevices)
        {
            ILineSideDevice? lineSideDevice = GetDriveFromDevice(device);
            if (lineSideDevice != null)
            {
                yield return lineSideDevice;
            }
        }
    }

    /// <inheritdoc/>
    public void RaiseLineSideDeviceChanged(LinesideEventArgs linesideEventArgs)
    {
        // With no subscribers, raising the event does nothing.
        LineSideDeviceChanged?.Invoke(this, linesideEventArgs);
    }

    /// <inheritdoc/>
    public void RaiseLineSideDeviceRemoved(LinesideEventArgs linesideEventArgs)
    {
        LineSideDeviceRemoved?.Invoke(this, linesideEventArgs);
    }

    /// <inheritdoc/>
    public ILineSideDevice? GetDriveFromDevice(IReadOnlyDevice drive)
    {
        if (drive == null)
        {
            throw new ArgumentNullException(nameof(drive));
        }

        // The load may be null; the overload then still builds a drive, or an empty result,
        // without one.
        var cpdElectricalLoad = GetConnectedLoad(drive);

        return GetDriveFromDevice(drive, cpdElectricalLoad);
    }

    public ICpdElectricalLoad? GetConnectedLoad(IReadOnlyDevice drive)
    {
        if (drive == null)
        {
            throw new ArgumentNullException(nameof(drive));
        }

        var connection = GetConnection(drive);

        if (connection != null)
        {
            var connectedElectricalLoadDevice = connection.Source as IReadOnlyDevice;
            // A connection whose source is not a device, or is a device that is not an electrical
            // load, leaves the drive without a load.
            if (connectedElectricalLoadDevice == null || !new AllStandards().IsElectricalLoadDevice(connectedElectricalLoadDevice))
            {
                return null;
            }

            var cpdElectricalLoads = m_MainCircuitEnvironment.GetElectricalLoads(connectedElectricalLoadDevice.GetGroup());
            // Only the first load of the group is used, and an empty group gives null.
            return cpdElectricalLoads.FirstOrDefault();
        }

        return null;
    }

    public ILineSideDevice? GetDriveFromDevice(IReadOnlyDevice drive, ICpdElectricalLoad? load)
    {
        if (drive == null)
        {
            throw new ArgumentNullException(nameof(drive));
        }

        // Only the first rack among the drive's articles is used, and a drive with no rack gives
        // null.
        var rack = drive.GetArticles().OfType<IReadOnlyRack>().FirstOrDefault();
        if (rack == null)
        {
            return null;
        }

        // DT only supports one drive per configuration
        var slot = rack.GetSlots().FirstOrDefault();

        // A missing first slot and an empty one are treated alike.
        var pluggedArticle = slot?.GetPluggedArticle();
        if (pluggedArticle == null)
        {
            // An empty slot gives an EmptyDrive when a load is connected and null otherwise.
            return load != null ? new EmptyDrive(drive) : null;
        }

        if (load != null)
        {
            var group = load.Device.GetGroup();
            ICpdInfeed? infeed = m_MainCircuitEnvironment.GetInfeeds(group).FirstOrDefault();
            ICpdFeeder? feeder = m_MainCircuitEnvironment.GetFeeders(group).FirstOrDefault();
            // If the load's group has no infeed or no feeder, the drive is built without a load
            // connection, so RatedPower and Phases are not set.
            if (infeed == null || feeder == null)
            {
                return new DtDrive(drive, pluggedArticle);
            }

            return new DtDrive(drive, pluggedArticle, load, infeed, feeder);
        }

        // Here pluggedArticle is already known to be non-null, so this builds a DtDrive without a
        // load connection.
        return pluggedArticle != null ? new DtDrive(drive, pluggedArticle) : null;
    }

    private static ILogicalConnection? GetConnection(IReadOnlyDevice device)
    {
        // Connections are made distinct by target id and the first is taken, so only one
        // connection is ever followed.
        return device
               .GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId)
               .DistinctBy(c => c.Target.Id)
               .FirstOrDefault();
    }

    /// <inheritdoc/>
    public IReadOnlyAccessor CreateLineSideDevice(IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => graph);

        var group = graph.GetProject();
        // The name service generates the name for the project group from the given key.
        var name = m_NameService.CreateName(group, "Cpd_SpcDriveProjectTreeName");
        DeviceType deviceType = DeviceType.FrequencyConverter;

        // The new device is created as a frequency converter inside the project group.
        return m_DeviceFactory.CreateDevice(deviceType, name, group);
    }
}
