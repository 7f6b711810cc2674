/*
 * Links motor loads to frequency converters from the line-side device providers, keeps each load's
 * electrical data in step with its converter, and creates load feeders for chosen converters. A
 * load and a converter are tied by one logical connection under LineSideConnectionId, and lookups
 * in both directions follow the first distinct-target connection under that id. The constructor
 * subscribes to the providers' change and removal events, so edits to a connected converter are
 * copied onto its load and saved, and removing the converter resets the load. How a load is filled
 * depends on the device kind: DtDrive, ManuallyDefinedVfd, or any other converter. The data comes
 * from the device itself, from wildcard table entries, or from both. Checking a converter against
 * an infeed goes through DeviceDataSinamics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using static Siemens.Dalrilin.CPD.DeviceSelection.SelectionFailureReasons;
using Siemens.Dalrilin.CPD.Product.DataProvider;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;

/// <summary>
/// Holds no mutable state of its own, since all fields are readonly; everything it changes lives on
/// load models, graph devices and logical connections.
/// </summary>
public class SinamicsLoadHelper : ISinamicsLoadHelper
{
    /// <summary>
    /// Used to find the first feeder and first infeed of a load's group when connecting drives and
    /// when picking table entries.
    /// </summary>
    private readonly ICpdCommonMainCircuitEnvironment m_MainCircuitEnvironment;

    /// <summary>
    /// Saves loads, finds the loads of a group, and supplies default cable lengths per load
    /// location.
    /// </summary>
    private readonly ILoadDataProviderIec m_LoadDataProviderIec;
    /// <summary>
    /// Supplies the table entries used to fill current, power, wildcard type and line-side current,
    /// matched either by order number or by best fit to a device and infeed.
    /// </summary>
    private readonly SinamicsWildcardSelectionHelper m_SinamicsWildcardSelectionHelper;

    /// <inheritdoc cref="ISinamicsLoadHelper.FrequencyConverterDeviceProviders" />
    public IFrequencyConverterDeviceProviders FrequencyConverterDeviceProviders { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SinamicsLoadHelper" /> class.
    /// </summary>
    /// <param name="frequencyConverterDeviceProviders">The available line side devices.</param>
    /// <param name="mainCircuitEnvironment"></param>
    /// <param name="loadDataProviderIec"></param>
    /// <param name="sinamicsWildcardSelectionHelper"></param>
    public SinamicsLoadHelper(
        IFrequencyConverterDeviceProviders frequencyConverterDeviceProviders,
        ICpdCommonMainCircuitEnvironment mainCircuitEnvironment,
        ILoadDataProviderIec loadDataProviderIec,
        SinamicsWildcardSelectionHelper sinamicsWildcardSelectionHelper)
    {
        FrequencyConverterDeviceProviders = frequencyConverterDeviceProviders;
        m_MainCircuitEnvironment = mainCircuitEnvironment;
        m_LoadDataProviderIec = loadDataProviderIec;
        m_SinamicsWildcardSelectionHelper = sinamicsWildcardSelectionHelper;

        // From here on the handlers run whenever a provider reports a changed or removed
        // converter, so loads are updated and saved outside any explicit call.
        FrequencyConverterDeviceProviders.LineSideDeviceChanged += OnLineSideDeviceChanged;
        FrequencyConverterDeviceProviders.LineSideDeviceRemoved += OnLineSideDeviceRemoved;
        (loadDataProviderIec as LoadDataProviderIec)?.SetSinamicsLoadHelper(this);
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.GetAvailableFrequencyConverters" />
    public IEnumerable<ILineSideDevice> GetAvailableFrequencyConverters(
        ConnectionState? connectionState = null)
    {
        // Keeps only FrequencyConverter devices; the result is lazy, so the providers are queried
        // again each time it is enumerated.
        var available = FrequencyConverterDeviceProviders.GetLineSideDevices().Where(lineSideDevice =>
            lineSideDevice.LineSideDeviceType.IsOneOf(
                LineSideDeviceType.FrequencyConverter,
                LineSideDeviceType.FrequencyConverter));

        // A null state applies no filter, so both connected and unconnected converters are
        // returned.
        if (connectionState is not null)
        {
            available = available.Where(lineSideDevice =>
            {
                // Looks at the converter's own accessor, taking its first connection under the
                // line-side id.
                var connection = GetConnection(
                    lineSideDevice,
                    LineSideDeviceConstants.LineSideConnectionId);

                // Connected keeps converters that have a connection, and any other state keeps
                // those without one.
                return connectionState.Value == ConnectionState.Connected
                    ? connection != null
                    : connection == null;
            });
        }

        return available;
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.GetFittingFrequencyConverters" />
    public IEnumerable<ILineSideDevice> GetFittingFrequencyConverters(ICpdInfeed infeedSettings)
    {
        // Because the method uses yield, this check only runs when enumeration starts, not when
        // the method is called.
        ArgumentValidator.AssertNotNull(() => infeedSettings);

        // One DeviceDataSinamics instance is shared by every candidate in this enumeration.
        var deviceData = new DeviceDataSinamics();
        // Only unconnected converters are candidates, so a converter already feeding a load is
        // never offered.
        var available = GetAvailableFrequencyConverters(ConnectionState.NotConnected);
        foreach (var lineSideDevice in available)
        {
            // The failure reasons are discarded; only pass or fail matters here.
            if (IsFrequencyConverterValid(lineSideDevice, deviceData, infeedSettings, out _))
            {
                yield return lineSideDevice;
            }
        }
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.IsFrequencyConverterValid" />
    public bool IsFrequencyConverterValid(
        ILineSideDevice frequencyConverter,
        ICpdInfeed infeedSettings,
        out bool notFoundInAssignmentTable)
    {
        ArgumentValidator.AssertNotNull(() => frequencyConverter);
        ArgumentValidator.AssertNotNull(() => infeedSettings);

        var deviceData = new DeviceDataSinamics();
        var result = IsFrequencyConverterValid(frequencyConverter, deviceData, infeedSettings, out var failureReasons);
        // True when any reason says the order number is missing from the assignment table. An
        // empty order number yields no reasons, so the flag stays false while the result is false.
        notFoundInAssignmentTable = failureReasons.Any(reason =>
            reason.ReasonNoResult == ReasonNoResult.SinamicsMlfbNotFoundInAssignmentTable);

        return result;
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.CreateIecFeederForFrequenyConverterArticles" />
    public IEnumerable<LoadFeederIecModel> CreateIecFeederForFrequenyConverterArticles(
        IEnumerable<ILineSideDevice> selectedFrequencyConverters,
        IReadOnlyGroup infeedGroup,
        string source,
        IInfeedIecHelper infeedIecHelper,
        IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => selectedFrequencyConverters);
        ArgumentValidator.AssertNotNull(() => infeedGroup);
        ArgumentValidator.AssertNotNull(() => infeedIecHelper);
        ArgumentValidator.AssertNotNull(() => graph);

        // Built eagerly into a list so each feeder command runs once, rather than again on every
        // enumeration.
        var loadFeederIecModels = new List<LoadFeederIecModel>();
        foreach (var frequencyConverter in selectedFrequencyConverters)
        {
            var loadFeederIecModel = CreateIecFeederForFrequenyConverterArticle(
                frequencyConverter,
                infeedGroup,
                source,
                infeedIecHelper,
                graph);

            loadFeederIecModels.Add(loadFeederIecModel);
        }

        return loadFeederIecModels;
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.CreateIecFeederForFrequenyConverterArticle" />
    public LoadFeederIecModel CreateIecFeederForFrequenyConverterArticle(
        ILineSideDevice frequencyConverter,
        IReadOnlyGroup infeedGroup,
        string source,
        IInfeedIecHelper infeedIecHelper,
        IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => frequencyConverter);
        ArgumentValidator.AssertNotNull(() => infeedGroup);
        ArgumentValidator.AssertNotNull(() => infeedIecHelper);
        ArgumentValidator.AssertNotNull(() => graph);

        // Every feeder created here carries a Sinamics-controlled motor load and opens the
        // electrical load configurator.
        var createLoadFeederArguments = new CreateLoadFeederArgs(
            infeedGroup,
            source,
            CpdElectricalLoadType.MotorSinamicsControlled,
            NavigationTarget.ElectricalLoadConfigurator);

        // Executing the command creates the feeder and its load in the graph. The cast below
        // requires the associated load to be an ElectricalLoadIecModel and throws otherwise.
        var loadFeederIecModel = infeedIecHelper.GetCreateLoadFeederInInfeedCommand(createLoadFeederArguments).Execute(graph);
        var electricalLoadModel = (ElectricalLoadIecModel)loadFeederIecModel.Feeder.AssociatedLoad;
        // Connecting comes before phase selection, so the converter's data, including the pole
        // count, is already on the load.
        ConnectToLoad(electricalLoadModel, frequencyConverter, graph);

        // Only single-phase converters get a specific phase, namely the least used phase of the
        // group's infeed.
        if (frequencyConverter.Phases == 1)
        {
            var infeedIecModel = infeedIecHelper.GetInfeedFromInfeedGroup(infeedGroup);
            electricalLoadModel.Phase = LoadHelpers.GetLeastUsedPhase(infeedIecModel, electricalLoadModel);
        }

        var loadDevice = graph.GetDevice(electricalLoadModel.DeviceId);
        // Saved last so the stored load includes the converter data and the chosen phase.
        m_LoadDataProviderIec.SaveElectricalLoad(loadDevice, electricalLoadModel);

        return loadFeederIecModel;
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.ConnectToLoad" />
    public void ConnectToLoad(ICpdElectricalLoad load, ILineSideDevice lineSideDevice, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => load);
        ArgumentValidator.AssertNotNull(() => lineSideDevice);
        ArgumentValidator.AssertNotNull(() => graph);

        var loadDevice = graph.GetDevice(load.DeviceId);
        // Every existing line-side connection of the load is removed first, so the load ends with
        // only the new one. ToList copies them before disconnecting.
        loadDevice.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId).ToList().ForEach(connection =>
            connection.Disconnect());
        // The new connection is created from the load device to the converter's accessor as a user
        // connection with a fixed name.
        loadDevice.LogicalConnectTo(
            lineSideDevice.Accessor,
            LineSideDeviceConstants.LineSideConnectionId, Cyravex.Plugin.ConnectionType.User).Name = "CPD_LineSideDevice";

        // A DtDrive is handled as an order number change, so the load is reset and refilled from
        // the table. A manual VFD pushes its own data. Any other converter goes through
        // UpdateLoadFromFrequencyConverter plus a table lookup. Each branch casts the load to
        // ElectricalLoadIecModel.
        if (lineSideDevice is DtDrive dtDrive)
        {
            ConnectDtDriveToLoad((ElectricalLoadIecModel)load, dtDrive, true);
        }
        else if (lineSideDevice is ManuallyDefinedVfd manuallyDefinedVfd)
        {
            ConnectManualDefinedVfdToLoad((ElectricalLoadIecModel)load, manuallyDefinedVfd);
        }
        else
        {
            SetLoadPropertiesFromFrequencyConverter((ElectricalLoadIecModel)load, lineSideDevice);
        }
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.UpdateLoadFromFrequencyConverter" />
    public void UpdateLoadFromFrequencyConverter(ElectricalLoadIecModel load, ILineSideDevice frequencyConverter)
    {
        if (load == null)
        {
            throw new ArgumentNullException(nameof(load));
        }

        // A null converter resets the load instead of failing.
        if (frequencyConverter == null)
        {
            ResetLoad(load);

            return;
        }

        // Prefers the name of the converter's project tree accessor and falls back to the
        // accessor's own name.
        load.SinamicsLoad.Name = frequencyConverter.Accessor.GetAccessorInProjectTree()?.GetName()
                                 ?? frequencyConverter.Accessor.GetName();
        // For example, 3 phases gives Poles.Three; any other count, such as 0 or 4, gives
        // Poles.None.
        load.Pole = frequencyConverter.Phases switch
        {
            1 => Poles.One,
            2 => Poles.Two,
            3 => Poles.Three,
            _ => Poles.None
        };
        load.SinamicsLoad.Voltage = frequencyConverter.LineVoltage;
        load.SinamicsLoad.Frequency = frequencyConverter.LineFrequency;
        // The converter's rated power is stored in watts.
        load.Power = frequencyConverter.RatedPower.As(Unit.Watt);
        load.Manufacturer = "Siemens AG";
        load.OrderNumber = frequencyConverter.Mlfb;

        // The location is overwritten only for the two known installation locations; any other
        // value keeps the load's current location.
        load.LoadLocation = frequencyConverter.InstallationLocation switch
        {
            LineSideInstallationLocation.InsideCabinet => LoadLocation.InsideCabinet,
            LineSideInstallationLocation.OutsideCabinet => LoadLocation.OutsideCabinet,
            _ => load.LoadLocation
        };

        // Runs after the location is set, so a replaced cable length uses the new location's
        // default.
        AdjustCableLength(load);

        // The order number becomes the Sinamics type only for plain converters. For DtDrive and
        // manual VFD the type comes from the table entry or from the device's own ConnectToLoad.
        if (frequencyConverter is not ManuallyDefinedVfd &&
            frequencyConverter is not DtDrive)
        {
            load.SinamicsLoad.SinamicsType = frequencyConverter.Mlfb;
        }
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.DisconnectLoad" />
    public void DisconnectLoad(ElectricalLoadIecModel load, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => load);
        ArgumentValidator.AssertNotNull(() => graph);

        var loadDevice = graph.GetDevice(load.DeviceId);
        // Removes the load's line-side connections as ConnectToLoad does, but adds none back
        // before resetting.
        loadDevice.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId).ToList().ForEach(connection =>
            connection.Disconnect());

        ResetLoad(load);
    }

    /// <summary>
    /// Clears power, current, manufacturer, order number and Sinamics type. Voltage, frequency,
    /// pole, name, location, cable length and the two line-side current values are left as they
    /// were.
    /// </summary>
    private static void ResetLoad(ElectricalLoadIecModel load)
    {
        load.Power = 0.As(Unit.Watt);
        load.Current = 0.As(Unit.Ampere);
        load.Manufacturer = null;
        load.OrderNumber = null;
        load.SinamicsLoad.SinamicsType = null;
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.GetConnectedFrequencyConverter" />
    public ILineSideDevice? GetConnectedFrequencyConverter(IReadOnlyDevice loadDevice)
    {
        ArgumentValidator.AssertNotNull(() => loadDevice);

        // Several connections to the same target collapse into one, and only the first is used.
        var connections = loadDevice.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId)
            .DistinctBy(c => c.Target.Id).ToArray();
        var connection = connections.FirstOrDefault();
        if (connection == null)
        {
            return null;
        }

        // A match on either end of the connection is accepted, so the lookup works whichever side
        // the converter sits on.
        var available = GetAvailableFrequencyConverters(ConnectionState.Connected);
        var fc = available.FirstOrDefault(l => l.Accessor.Id == connection.Target.Id || l.Accessor.Id == connection.Source.Id);
        if (fc == null)
        {
            // A connection without a matching provider device returns an EmptyDrive around the
            // target. Callers can then tell an unknown connected device from no connection, which
            // returns null.
            return new EmptyDrive(connection.Target);
        }

        return fc;
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.TryGetSizerLineSideDevice" />
    public (bool found, bool notFoundInAssignmentTable) TryGetSizerLineSideDevice(
        IReadOnlyDevice loadDevice,
        out ILineSideDevice? sizerLineSideDevice)
    {
        ArgumentValidator.AssertNotNull(() => loadDevice);

        sizerLineSideDevice = null;

        var connections = loadDevice.GetLogicalConnections(LineSideDeviceConstants.LineSideConnectionId)
            .DistinctBy(c => c.Target.Id).ToArray();
        var connection = connections.FirstOrDefault();
        if (connection == null)
        {
            return (false, false);
        }

        // A connection pointing back at the load itself, or to a device whose type id is "Drives",
        // is reported as not found and flagged without asking the Sizer provider.
        if (connection.Target.Id == loadDevice.Id ||
            (connection.Target is IReadOnlyDevice targetDevice && targetDevice.DeviceType.DeviceTypeId == "Drives"))
        {
            return (false, true);
        }

        // Exceptions from the Sizer provider are logged and treated as not found; the
        // null-conditionals cover a missing providers object or Sizer provider.
        try
        {
            sizerLineSideDevice =
                FrequencyConverterDeviceProviders?.Sizer?.GetLineSideDevices()
                    .FirstOrDefault(l => l.Accessor.Id == connection.Target.Id);
        }
        catch (Exception e)
        {
            Siemens.Dalrilin.CPD.Common.Logger.CPDLogger.Error(e, "Error reading LineSideDevices");
        }

        // From here the two flags are always opposite: (true, false) when found and (false, true)
        // when not.
        return (sizerLineSideDevice != null, sizerLineSideDevice == null);
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.TryCreateNewSizerFrequencyConverter" />
    public bool TryCreateNewSizerFrequencyConverter(
        IGraph graph,
        out ILineSideDevice? lineSideDevice)
    {
        lineSideDevice = null;

        // Creation is attempted only when the provider says it can create. An exception is logged
        // and reported as false, like a null result.
        if (FrequencyConverterDeviceProviders.Sizer.CanCreateLineSideDevice == false)
        {
            return false;
        }

        IReadOnlyAccessor? newSizerFrequencyConverter = null;
        try
        {
            newSizerFrequencyConverter = FrequencyConverterDeviceProviders.Sizer.CreateLineSideDevice(graph);
        }
        catch (Exception e)
        {
            Siemens.Dalrilin.CPD.Common.Logger.CPDLogger.Error(e, "Error during creating SIZER lineside device");
        }

        if (newSizerFrequencyConverter != null)
        {
            // The new accessor is wrapped in an EmptyDrive because it carries no device data yet.
            lineSideDevice = new EmptyDrive(newSizerFrequencyConverter);
            return true;
        }

        return false;
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.TryCreateNewSpcFrequencyConverter" />
    public bool TryCreateNewSpcFrequencyConverter(IGraph graph, out ILineSideDevice? lineSideDevice)
    {
        lineSideDevice = null;

        // Same pattern as the Sizer variant, using the DtConfigurator provider.
        if (!FrequencyConverterDeviceProviders.DtConfigurator.CanCreateLineSideDevice)
        {
            return false;
        }

        IReadOnlyAccessor? newSpcFrequencyConverter = null;
        try
        {
            newSpcFrequencyConverter = FrequencyConverterDeviceProviders.DtConfigurator.CreateLineSideDevice(graph);
        }
        catch (Exception e)
        {
            Siemens.Dalrilin.CPD.Common.Logger.CPDLogger.Error(e, "Error during creating SPC lineside device");
        }

        if (newSpcFrequencyConverter != null)
        {
            lineSideDevice = new EmptyDrive(newSpcFrequencyConverter);
            return true;
        }

        return false;
    }

    /// <inheritdoc cref="ISinamicsLoadHelper.GetLoadFromFrequencyConverter" />
    public ICpdElectricalLoad? GetLoadFromFrequencyConverter(ILineSideDevice frequencyConverter)
    {
        // Public wrapper exposing the IEC lookup through the load interface type.
        return GetIecLoadFromFrequencyConverter(frequencyConverter);
    }

    private void OnLineSideDeviceChanged(object sender, LinesideEventArgs args)
    {
        if (args.LineSideDevice == null)
        {
            return;
        }

        // Converters that are not connected to an electrical load device are ignored.
        var iecLoad = GetIecLoadFromFrequencyConverter(args.LineSideDevice);
        if (iecLoad is null)
        {
            return;
        }

        if (args.LineSideDevice is DtDrive dtDrive)
        {
            // An order number change resets the load and refills it from the table. Other changes
            // only refresh the order number, the drive's own ConnectToLoad data, voltage,
            // frequency and cable length.
            if (args is TransactionalLineSideEventArgs { IsMlfbChange: true })
            {
                ConnectDtDriveToLoad(iecLoad, dtDrive, true);
            }
            else
            {
                ConnectDtDriveToLoad(iecLoad, dtDrive, false);
            }
        }
        else if (args.LineSideDevice is ManuallyDefinedVfd manuallyDefinedVfd)
        {
            ConnectManualDefinedVfdToLoad(iecLoad, manuallyDefinedVfd);
        }
        else if (args.LineSideDevice != null && Siemens.Dalrilin.CPD.Common.Helpers.LineSideDeviceExtensions.IsFromSizer(args.LineSideDevice))
        {
            SetLoadPropertiesFromFrequencyConverter(iecLoad, args.LineSideDevice);
        }

        // Persisting needs transactional args with a graph; otherwise the in-memory model changes
        // but is not saved here. LastChanged is stamped with the current UTC ticks as an invariant
        // string.
        if (args is TransactionalLineSideEventArgs { Graph: not null } transactionalArgs)
        {
            var iecLoadDevice = transactionalArgs.Graph.GetWriter(iecLoad.Device);
            iecLoadDevice.SetProperty(Constants.LastChanged, DateTime.UtcNow.Ticks.ToInvariantString());
            m_LoadDataProviderIec.SaveElectricalLoad(iecLoadDevice, iecLoad);
        }
    }

    private void OnLineSideDeviceRemoved(object sender, LinesideEventArgs args)
    {
        if (args.LineSideDevice == null)
        {
            return;
        }

        var iecLoad = GetIecLoadFromFrequencyConverter(args.LineSideDevice);
        if (iecLoad is null)
        {
            return;
        }

        // Removal resets the load and, with a graph, saves it without a LastChanged stamp.
        ResetLoad(iecLoad);

        if (args is TransactionalLineSideEventArgs { Graph: not null } transactionalArgs)
        {
            var iecLoadDevice = transactionalArgs.Graph.GetWriter(iecLoad.Device);
            m_LoadDataProviderIec.SaveElectricalLoad(iecLoadDevice, iecLoad);
        }
    }

    private ElectricalLoadIecModel? GetIecLoadFromFrequencyConverter(ILineSideDevice frequencyConverter)
    {
        // Finds the load from the converter's side: the connection's source must be a device that
        // AllStandards accepts as an electrical load device.
        var connection = GetConnection(frequencyConverter, LineSideDeviceConstants.LineSideConnectionId);
        if (connection == null)
        {
            return null;
        }

        if (connection.Source is not IReadOnlyDevice loadDevice ||
            !new AllStandards().IsElectricalLoadDevice(loadDevice))
        {
            return null;
        }

        // Takes the first load of the load device's group; a non-IEC load becomes null through the
        // as cast.
        var load = m_LoadDataProviderIec.GetElectricalLoads(loadDevice.GetGroup()).FirstOrDefault();
        return load as ElectricalLoadIecModel;
    }

    private void ConnectDtDriveToLoad(
        ElectricalLoadIecModel load,
        DtDrive dtDrive,
        bool isMlfbChange)
    {
        if (isMlfbChange)
        {
            // Resetting first makes sure values from the previous order number do not remain if no
            // table entry matches.
            ResetLoad(load);
        }

        load.OrderNumber = dtDrive.Mlfb;
        var group = load.Device.GetGroup();
        var feeder = m_MainCircuitEnvironment.GetFeeders(group).FirstOrDefault();
        var infeed = m_MainCircuitEnvironment.GetInfeeds(group).FirstOrDefault();

        if (isMlfbChange)
        {
            // Uses the first entry of the first table result for the drive's order number and the
            // group's first infeed, which may be null when the group has none.
            var tableEntry =
                m_SinamicsWildcardSelectionHelper.GetTableEntries(dtDrive.Mlfb, infeed).FirstOrDefault()?.Entries.
                    FirstOrDefault();

            if (tableEntry != null)
            {
                load.SinamicsLoad.SinamicsType = tableEntry.Wildcard;
                load.SinamicsLoad.NameOfSeries = tableEntry.SinamicsProduct;
                // Power is stored in kilowatts. A PhaseConnection of 1 gives one pole and any
                // other value gives three. The rated current is the derated current times 1.25,
                // for example 8 A gives 10 A.
                load.Power = tableEntry.Power.As(Unit.KiloWatt);
                load.Current = tableEntry.DeratedCurrent.As(Unit.Ampere);
                load.Pole = tableEntry.PhaseConnection == 1 ? Poles.One : Poles.Three;
                load.SinamicsLoad.LineSideCurrentFromOcpd = tableEntry.Current;
                load.SinamicsLoad.CalcRatedCurrentOfVfd = load.Current.GetDouble(Unit.Ampere) * 1.25;
            }
        }

        // The drive's own ConnectToLoad runs after the table values, so anything it sets takes
        // precedence; voltage and frequency are then copied from the drive.
        dtDrive.ConnectToLoad(load, infeed, feeder);
        load.SinamicsLoad.Voltage = dtDrive.LineVoltage;
        load.SinamicsLoad.Frequency = dtDrive.LineFrequency;

        AdjustCableLength(load);
    }

    private void ConnectManualDefinedVfdToLoad(ElectricalLoadIecModel load, ManuallyDefinedVfd manuallyDefinedVfd)
    {
        var group = load.Device.GetGroup();
        var feeder = m_MainCircuitEnvironment.GetFeeders(group).FirstOrDefault();
        var infeed = m_MainCircuitEnvironment.GetInfeeds(group).FirstOrDefault();
        manuallyDefinedVfd.ConnectToLoad(load, infeed, feeder);
        load.SinamicsLoad.Voltage = manuallyDefinedVfd.LineVoltage;
        load.SinamicsLoad.Frequency = manuallyDefinedVfd.LineFrequency;

        // Looks up the table only when the line-side current is still zero and the load current is
        // not. For example, 12 A with no line-side current gives a rated current of 15 A, while
        // existing non-zero values are kept.
        if (load.SinamicsLoad.LineSideCurrentFromOcpd.IsZero() && !load.Current.GetDouble(Unit.Ampere).IsZero())
        {
            var tableEntry = m_SinamicsWildcardSelectionHelper.GetBestFittingTableEntry(manuallyDefinedVfd, infeed);
            // With no matching entry the line-side current stays 0.
            load.SinamicsLoad.LineSideCurrentFromOcpd = tableEntry?.Current ?? 0.0;
            load.SinamicsLoad.CalcRatedCurrentOfVfd = load.Current.GetDouble(Unit.Ampere) * 1.25;
        }

        AdjustCableLength(load);
    }

    private void SetLoadPropertiesFromFrequencyConverter(
        ElectricalLoadIecModel load,
        ILineSideDevice frequencyConverter)
    {
        // The converter's data is copied first, then current and line-side current are overwritten
        // from the best fitting table entry. With no entry, current, line-side current and rated
        // current all become 0. For example, a derated 20 A gives 25 A.
        UpdateLoadFromFrequencyConverter(load, frequencyConverter);
        var group = load.Device.GetGroup();
        var infeed = m_MainCircuitEnvironment.GetInfeeds(group).FirstOrDefault();
        var tableEntry = m_SinamicsWildcardSelectionHelper.GetBestFittingTableEntry(frequencyConverter, infeed);
        load.Current = (tableEntry?.DeratedCurrent ?? 0).As(Unit.Ampere);
        load.SinamicsLoad.LineSideCurrentFromOcpd = tableEntry?.Current ?? 0.0;
        load.SinamicsLoad.CalcRatedCurrentOfVfd = load.Current.GetDouble(Unit.Ampere) * 1.25;
    }

    private void AdjustCableLength(ICpdElectricalLoad load)
    {
        // Only an invalid cable length is replaced. IEC and UL loads both take the default for
        // their location from the IEC provider, and other load types are left alone.
        if (load is ElectricalLoadIecModel iecLoad && !iecLoad.IsCableLengthValid())
        {
            var defaultCableLength = m_LoadDataProviderIec.GetDefaultCableLength(load.LoadLocation);
            iecLoad.SetCompleteCableLength(defaultCableLength);
        }
        else if (load is ElectricalLoadUlModel ulLoad && !ulLoad.IsCableLengthValid())
        {
            var defaultCableLength = m_LoadDataProviderIec.GetDefaultCableLength(load.LoadLocation);
            ulLoad.SetCompleteCableLength(defaultCableLength);
        }
    }

    private bool IsFrequencyConverterValid(
        ILineSideDevice frequencyConverter,
        DeviceDataSinamics deviceData,
        ICpdInfeed infeedSettings,
        out IReadOnlyList<OneReason> failureReasons)
    {
        var frequencyConverterMlfb = frequencyConverter.Mlfb;
        failureReasons = Array.Empty<OneReason>();
        // An empty order number fails immediately with no reasons.
        if (string.IsNullOrEmpty(frequencyConverterMlfb))
        {
            return false;
        }

        // IEC maps to IEC and UL to UL508; any other standard maps to None.
        var standard = infeedSettings.ElectricalNet.Standard switch
        {
            ElectricalStandard.IEC => NetStandard.IEC,
            ElectricalStandard.UL => NetStandard.UL508,
            _ => NetStandard.None
        };

        // Altitude comes in metres from an IEC infeed; any other infeed is checked at a fixed 1000
        // m.
        var installationAltitude = infeedSettings is IInfeedIec iecInfeedSettings
            ? iecInfeedSettings.MaximumInstallationAltitude.GetInt(Unit.Meter)
            : 1000;

        // The lower bound of the infeed's nominal voltage range is the voltage checked against.
        var netVoltage = new IecNetVoltage(infeedSettings.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt));
        var frequency = infeedSettings.ElectricalNet.Frequency.GetInt(Unit.Hertz);

        // A DtDrive is checked only by order number against the infeed's voltage, standard and
        // altitude. Other converters also pass their own line voltage, normalised through
        // IecNetVoltage, plus frequency, phases and maximum altitude.
        if (frequencyConverter is DtDrive)
        {
            var artResult = deviceData.CheckSinamicsForInfeed(
                frequencyConverterMlfb,
                netVoltage,
                standard,
                installationAltitude);

            failureReasons = artResult.Reasons.ToArray();
            // Valid exactly when the check reports no failure reason.
            return !artResult.HasFailureReason;
        }
        else
        {
            var artResultFc = deviceData.CheckSinamicsForInfeed(
                frequencyConverterMlfb,
                (int)new IecNetVoltage((int)frequencyConverter.LineVoltage),
                frequencyConverter.LineFrequency,
                frequencyConverter.Phases,
                frequencyConverter.MaxInstallationAltitude,
                netVoltage,
                frequency,
                standard,
                installationAltitude);

            failureReasons = artResultFc.Reasons.ToArray();
            return !artResultFc.HasFailureReason;
        }
    }

    private static ILogicalConnection? GetConnection(ILineSideDevice lineSideDevice, Guid id)
    {
        // Duplicate connections to one target collapse and only the first is returned, or null
        // when there is none.
        return lineSideDevice.Accessor.GetLogicalConnections(id).DistinctBy(c => c.Target.Id).FirstOrDefault();
    }
}
