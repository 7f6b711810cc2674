/*
 * Regroups the 24 V consumers that power supply devices fed under one new CE 24V device per
 * control electronics group. Migrate first records the group id that each consumer carried on its
 * old supply connection. It then walks each control unit (CU) in every control electronics group
 * and gathers the CU plus the terminal modules, DriveCliqHub containers, SMCs and TM120
 * temperature connections it feeds. It clusters them by that old group id or, when there is none,
 * by their CU. Each cluster becomes a foreign article with a 24 V interface and links to its
 * members, and clusters with an old id are passed to the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.SizerVersionControl;

namespace Desktop.Plugin.SizerCore.PowerSupply24V;

internal sealed class PowerSupply24VToCe24VMigrator
{
    private readonly IGraph _graph;
    private readonly IWriteVersionInfo _versionInfoWriter;
    /// <summary>
    /// Receives an old consumer group id paired with the 24 V interface of the new group article.
    /// It is called once for each stored group that has an old id.
    /// </summary>
    private readonly Action<ConnectionInfo> _addTst24vNetworkInfo;

    /// <summary>
    /// Connection type ids compared with ConnectionTypeId: the CU-to-axis link, four kinds of
    /// supply link read from power supply devices, and the link created from each new group to its
    /// consumers.
    /// </summary>
    private readonly Guid _controlUnitAxisConnectionTypeId = new("73D121C6-2BE0-4D8F-93B8-57A99F281365");
    private readonly Guid _powerSupply24VControlUnitConnectionTypeId = new("5E97337D-23DA-43F1-B20E-44F90A1FA18B");
    private readonly Guid _powerSupply24VTerminalModuleConnectionTypeId = new("4C455638-51B3-4DDB-8CAC-85517CA33BBD");
    private readonly Guid _powerSupply24VDriveCliqHubConnectionTypeId = new("48D58742-5258-4EB3-8795-B97FA98F4DEF");
    private readonly Guid _powerSupply24VSmcConnectionTypeId = new("53D62650-DFA7-4C88-8188-28D3A662B92E");
    private readonly Guid _ce24VConsumerConnection = new("655D0DCA-8CA9-4615-BAF2-5316A56E1D95");

    /// <summary>
    /// Type ids passed to HasTypeId to find control electronics groups, control units and power
    /// supply devices; the CE 24V id is also used to create the new device.
    /// </summary>
    private const string ControlElectronicsGroupTypeId = "6c3abdf3-66f1-11e7-9598-0800200c9a66";
    private const string Ce24VDeviceTypeId = "AE617B43-6C4A-4BEC-BAC0-F8E1DE9E6BF1";

    private const string ControlUnitDeviceTypeId = "6c3abdf4-66f1-11e7-9598-0800200c9a66";

    private const string PowerSupply24VDeviceTypeId = "6C3B0C11-66F1-11E7-9598-0800200C9A66";

    /// <summary>
    /// The "24v" type is created on the new device to hold the groups. The others are looked up on
    /// CUs and axes with ==, an ordinal, case-sensitive string comparison.
    /// </summary>
    private const string Ce24vConsumersContainerType = "24v";
    private const string TerminalModuleContainerType = "TerminalModule";
    private const string DriveCliqHubContainerType = "DriveCliqHub";
    private const string CableSignalConnectionContainerType = "SignalConnection";
    private const string CableTemperatureConnectionContainerType = "TemperatureConnection";
    private const string CableFirstMachineEncoderConnectionContainerType = "FirstMachineEncoderConnection";
    private const string CableSecondMachineEncoderConnectionContainerType = "SecondMachineEncoderConnection";

    private const string SignalConnectionTypeProperty = "SignalConnectionType";
    private const string UseSecondSmxSlotProperty = "UseSecondSmxSlot";

    /// <summary>
    /// The group id is read from old supply connections; the consumer type is written onto each new
    /// consumer connection.
    /// </summary>
    private const string ConsumerGroupIdProperty = "ConsumerGroupId";
    private const string ConsumerTypeProperty = "ConsumerType";
    
    private const string CreationTime = "CreationTime";

    /// <summary>
    /// Maps a consumer's accessor id to the group id on its old supply connection.
    /// </summary>
    private readonly Dictionary<string, string> _originalConsumerAssignments;

    public PowerSupply24VToCe24VMigrator(IGraph graph, Action<ConnectionInfo> addTstConnectionInfo)
    {
        _graph = graph;
        _versionInfoWriter = TstVersionInfoProvider.GetWriteVersionInfo(_graph);
        _addTst24vNetworkInfo = addTstConnectionInfo;

        _originalConsumerAssignments = [];
    }

    /// <summary>
    /// Order matters: the assignment map must be filled before grouping, because AddConsumerToGroup
    /// looks up every consumer in it. Every control electronics group gets a device and a "24v"
    /// container, even one with no CUs and therefore no stored groups.
    /// </summary>
    public void Migrate()
    {
        CollectOriginalConsumerAssignments();

        // The matching groups are copied to an array before the loop adds devices to the graph.
        var controlElectronicsGroups = _graph.GetExtensibleGroups().Where(x => x.Type.HasTypeId(ControlElectronicsGroupTypeId)).ToArray();
        foreach (var controlElectronicsGroup in controlElectronicsGroups)
        {
            var consumerGroupsContainer = CreateCe24VDevice(_graph.GetWriter(controlElectronicsGroup));
            // Groups are built separately for each control electronics group, so consumers that
            // share an old id but sit in different control electronics groups end up in separate
            // new groups.
            var newConsumerGroups = DetermineNewConsumerGroups(controlElectronicsGroup);

            foreach (var consumerGroup in newConsumerGroups)
            {
                StoreConsumerGroup(consumerGroupsContainer, consumerGroup);
            }
        }
    }

    private sealed record ConsumerInfo(IReadOnlyAccessor Accessor, ConsumerType ConsumerType);

    private sealed record ConsumerGroupInfo(string? OriginalConsumerGroupId, List<ConsumerInfo> Consumers);

    private void CollectOriginalConsumerAssignments()
    {
        // Clearing prevents entries from an earlier Migrate call from carrying into this run.
        _originalConsumerAssignments.Clear();
        
        var power24VSupplyDevices = _graph.GetDevices().Where(x => x.DeviceType.HasTypeId(PowerSupply24VDeviceTypeId)).ToArray();
        foreach (var power24VSupplyDevice in power24VSupplyDevices)
        {
            // Only these four supply link kinds are read; all other connections of the supply
            // device are ignored.
            var power24VSupplyConnections = power24VSupplyDevice.GetLogicalConnections().Where(x => x.ConnectionTypeId == _powerSupply24VControlUnitConnectionTypeId ||
                                                                                                    x.ConnectionTypeId == _powerSupply24VTerminalModuleConnectionTypeId ||
                                                                                                    x.ConnectionTypeId == _powerSupply24VDriveCliqHubConnectionTypeId ||
                                                                                                    x.ConnectionTypeId == _powerSupply24VSmcConnectionTypeId).ToArray();
            foreach (var power24VSupplyConnection in power24VSupplyConnections)
            {
                // A connection with no target, or an empty target id, gives no key and is skipped.
                var consumerDeviceId = power24VSupplyConnection.Target?.Id;
                if (string.IsNullOrEmpty(consumerDeviceId))
                    continue;

                // A missing or empty group id leaves the consumer out of the map, so it is later
                // grouped with its CU.
                var groupId = SerializationHelperCommons.RestoreString(power24VSupplyConnection, ConsumerGroupIdProperty);
                if (!string.IsNullOrEmpty(groupId))
                {
                    // The key is the consumer device id. If two supply connections carry a group
                    // id for the same consumer, the first one found is kept.
                    _originalConsumerAssignments.TryAdd(consumerDeviceId, groupId);
                }
            }
        }
    }

    private IArticleContainer CreateCe24VDevice(IGroup controlElectronicsGroup)
    {
        var name = controlElectronicsGroup.GetName();
        // The device takes the control electronics group's name, and the type id is passed in
        // lower case.
        var ce24VDevice = controlElectronicsGroup.CreateDevice(Ce24VDeviceTypeId.ToLowerInvariant(), name);
        ce24VDevice.IsOrderable = false;

        // Stamps the current version on the new device through the writer obtained in the
        // constructor.
        _versionInfoWriter.SetCurrentSizerVersion(new SizerDevice(ce24VDevice.Id));

        // The returned container is the parent of every group article that StoreConsumerGroup
        // creates.
        return ce24VDevice.CreateContainer(Ce24vConsumersContainerType);
    }

    /// <summary>
    /// Each group gets a DC 24 V interface and a UTC creation time. A group with a null old id is
    /// still stored, but it is not reported through the callback.
    /// </summary>
    private void StoreConsumerGroup(IArticleContainer consumerGroupsContainer, ConsumerGroupInfo consumerGroup)
    {
        var cu24VConsumerGroup = consumerGroupsContainer.CreateForeignArticle("CU-Group");
        var cu24VInterface = cu24VConsumerGroup.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);

        cu24VConsumerGroup.StoreDateTime(CreationTime, TimeProvider.System.GetUtcNow().UtcDateTime);

        foreach (var consumer in consumerGroup.Consumers)
        {
            cu24VConsumerGroup.LogicalConnectTo(consumer.Accessor, _ce24VConsumerConnection).StoreEnum(ConsumerTypeProperty, consumer.ConsumerType);
        }

        if (consumerGroup.OriginalConsumerGroupId is not null)
        {
            _addTst24vNetworkInfo(new ConnectionInfo(consumerGroup.OriginalConsumerGroupId, cu24VInterface));
        }
    }

    /// <summary>
    /// Walks the CUs of one control electronics group in order. Each CU's consumer list starts with
    /// the CU itself, and AddConsumerToGroup relies on that to place the CU's later consumers.
    /// Returns a new list on each call.
    /// </summary>
    private List<ConsumerGroupInfo> DetermineNewConsumerGroups(IReadOnlyGroup controlElectronicsGroup)
    {
        var result = new List<ConsumerGroupInfo>();
        var cus = controlElectronicsGroup.GetDevices().Where(x => x.DeviceType.HasTypeId(ControlUnitDeviceTypeId)).ToArray();
        foreach (var cu in cus)
        {
            var cuConsumers = Get24VConsumersOfControlUnit(cu).ToArray();

            foreach (var cuConsumer in cuConsumers)
            {
                AddConsumerToGroup(cuConsumer, result, ((IReadOnlyAccessor)cu).Id);
            }
        }

        return result;
    }


    /// <summary>
    /// Example: CU A has no old id, so A opens a group with a null id. Its terminal module T, also
    /// without an old id, finds A by controlUnitId and joins that group. If A instead carried "g1",
    /// A opens group "g1", and T still joins "g1" because that group holds A. A consumer whose own
    /// old id is "g2" goes to "g2" whatever its CU.
    /// </summary>
    private void AddConsumerToGroup(ConsumerInfo consumer, ICollection<ConsumerGroupInfo> consumerGroups, string controlUnitId)
    {
        var originalConsumerGroupId = _originalConsumerAssignments.GetValueOrDefault(consumer.Accessor.Id);

        if (originalConsumerGroupId is not null)
        {
            // Add all consumers that belonged to the same consumer group together.
            var consumerGroup = consumerGroups.FirstOrDefault(x => x.OriginalConsumerGroupId == originalConsumerGroupId);
            if (consumerGroup is not null)
            {
                consumerGroup.Consumers.Add(consumer);
            }
            else
            {
                consumerGroups.Add(new ConsumerGroupInfo(originalConsumerGroupId, [consumer]));
            }
        }
        else
        {
            // This is the first time that this consumer got a consumer group assignment.
            // Add all consumers belonging to the same CU together.
            var consumerGroup = consumerGroups.FirstOrDefault(x => x.Consumers.Any(c => c.Accessor.Id == controlUnitId));
            if (consumerGroup is not null)
            {
                consumerGroup.Consumers.Add(consumer);
            }
            else
            {
                // Reached for the CU's own entry, or for a later consumer only if the CU was not
                // placed first. Since the CU always comes first and always lands in some group,
                // the CU's later consumers find it.
                consumerGroups.Add(new ConsumerGroupInfo(null, [consumer]));
            }
        }
    }

    /// <summary>
    /// The list holds the CU first, then its terminal module and DriveCliqHub containers, then the
    /// SMCs and TM120 connections found on the axes linked to the CU.
    /// </summary>
    private List<ConsumerInfo> Get24VConsumersOfControlUnit(IReadOnlyDevice controlUnit)
    {
        var consumers = new List<ConsumerInfo>
        {
            new(controlUnit, ConsumerType.ControlUnit)
        };

        var terminalModules = GetTerminalModulesOfControlUnit(controlUnit);
        consumers.AddRange(terminalModules);

        var driveCliqHubs = GetDriveCliqHubsOfControlUnit(controlUnit);
        consumers.AddRange(driveCliqHubs);

        // Materialized once, so both axis scans below reuse the same graph lookups rather than
        // running the iterator twice.
        var axes = GetAssignedAxes(controlUnit).ToArray();

        var smcs = GetSmcsOfAxes(axes);
        consumers.AddRange(smcs);

        var terminalModulesOfAxis = GetTerminalModulesOfAxes(axes);
        consumers.AddRange(terminalModulesOfAxis);

        return consumers;
    }

    /// <summary>
    /// Every CU container of the TerminalModule type counts as a consumer, with no further checks.
    /// </summary>
    private static IEnumerable<ConsumerInfo> GetTerminalModulesOfControlUnit(IReadOnlyDevice controlUnit)
    {
        var terminalModules = controlUnit.GetContainers().Where(x => x.ContainerType == TerminalModuleContainerType).ToArray();
        foreach (var terminalModule in terminalModules)
        {
            yield return new ConsumerInfo(terminalModule, ConsumerType.TerminalModule);
        }
    }
    
    private static IEnumerable<ConsumerInfo> GetDriveCliqHubsOfControlUnit(IReadOnlyDevice controlUnit)
    {
        var driveCliqHubs = controlUnit.GetContainers().Where(x => x.ContainerType == DriveCliqHubContainerType).ToArray();
        foreach (var driveCliqHub in driveCliqHubs)
        {
            yield return new ConsumerInfo(driveCliqHub, ConsumerType.DriveCliqHub);
        }
    }
    
    /// <summary>
    /// For each axis, checks the signal, first and second machine encoder containers in that order,
    /// so one axis adds zero to three SMCs.
    /// </summary>
    private static IEnumerable<ConsumerInfo> GetSmcsOfAxes(IReadOnlyExtensibleGroup[] axes)
    {
        foreach (var axis in axes)
        {
            var signalSmc = GetSmc(axis, CableSignalConnectionContainerType);
            if (signalSmc is not null)
            {
                yield return signalSmc;
            }
                
            var firstMlSmc = GetSmc(axis, CableFirstMachineEncoderConnectionContainerType);
            if (firstMlSmc is not null)
            {
                yield return firstMlSmc;
            }
                
            var secondMlSmc = GetSmc(axis, CableSecondMachineEncoderConnectionContainerType);
            if (secondMlSmc is not null)
            {
                yield return secondMlSmc;
            }
        }
    }

    /// <summary>
    /// Uses only the first container of the requested type. Returns null when that container is
    /// missing, its type is not a listed SMC type, or it uses the second smx slot.
    /// </summary>
    private static ConsumerInfo? GetSmc(IReadOnlyExtensibleGroup axis, string containerType)
    {
        var container = axis.GetContainers().FirstOrDefault(x => x.ContainerType == containerType);
        if (container is null)
            return null;

        // A null connection type falls to the default arm of the switch and is rejected.
        if (!IsSmcWith24vConsumption(container.RestoreEnum<SignalConnectionType>(SignalConnectionTypeProperty)))
            return null;

        // When using the second smx slot, the 24V supply is provided by the CU.
        if (container.RestoreBool(UseSecondSmxSlotProperty) == true)
            return null;

        return new ConsumerInfo(container, ConsumerType.Smc);
    }

    /// <summary>
    /// Only these six values count as SMC consumers; the SIG_INT_SMC variants and every other value
    /// do not.
    /// </summary>
    private static bool IsSmcWith24vConsumption(SignalConnectionType? connectionType) => connectionType switch
    {
        SignalConnectionType.SIG_SMC10 => true,
        SignalConnectionType.SIG_SMC20 => true,
        SignalConnectionType.SIG_SMC30_TERMINALS => true,
        SignalConnectionType.SIG_SMC30_SUBD => true,
        SignalConnectionType.SIG_SMC30_TERMINALS_SUBD => true,
        SignalConnectionType.SIG_SMC40 => true,
        _ => false
    };

    /// <summary>
    /// Looks only at each axis's first temperature connection container and yields it as a
    /// TerminalModule consumer when its type is TM120. A missing flag is treated the same as false.
    /// </summary>
    private static IEnumerable<ConsumerInfo> GetTerminalModulesOfAxes(IReadOnlyExtensibleGroup[] axes)
    {
        foreach (var axis in axes)
        {
            var temperatureConnection = axis.GetContainers().FirstOrDefault(x => x.ContainerType == CableTemperatureConnectionContainerType);
            if (temperatureConnection is not null)
            {
                var temperatureConnectionType = temperatureConnection.RestoreEnum<SignalConnectionType>(SignalConnectionTypeProperty);
                if (temperatureConnectionType == SignalConnectionType.SIG_TEMPERATURE_TM120)
                {
                    // When using the second smx slot, the 24V supply is provided by the CU.
                    var useSecondSmxSlot = temperatureConnection.RestoreBool(UseSecondSmxSlotProperty);
                    if (useSecondSmxSlot != true)
                    {
                        yield return new ConsumerInfo(temperatureConnection, ConsumerType.TerminalModule);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lazily resolves each axis id through the graph; targets without an id are dropped before the
    /// lookup.
    /// </summary>
    private IEnumerable<IReadOnlyExtensibleGroup> GetAssignedAxes(IReadOnlyLogicalConnectable controlUnit)
    {
        var axisIds = controlUnit.GetLogicalConnections(_controlUnitAxisConnectionTypeId).Select(x => x.Target?.Id).Where(x => x is not null).ToArray();
        foreach (var axisId in axisIds)
        {
            yield return _graph.GetExtensibleGroup(axisId!);
        }
    }

    /// <summary>
    /// Written onto each new consumer connection with StoreEnum; this class never assigns None.
    /// </summary>
    private enum ConsumerType
    {
        None = 0,
        ControlUnit = 1,
        TerminalModule = 2,
        Smc = 3,
        DriveCliqHub = 4
    }
    
    /// <summary>
    /// Values read from container properties; this class only compares them and never writes them.
    /// </summary>
    private enum SignalConnectionType
    {
        UNKNOWN = 1,
        SIG_INT_M12HTL = 2,
        SIG_INT_M12SSI = 3,
        SIG_INT_M12HTL_M12SSI = 4,
        SIG_INT_TERMINALS = 5,
        SIG_INT_SUBD = 6,
        SIG_INT_TERMINALS_SUBD = 7,
        SIG_SMC10 = 8,
        SIG_SMC20 = 9,
        SIG_SMC30_TERMINALS = 10,
        SIG_SMC30_SUBD = 11,
        SIG_SMC30_TERMINALS_SUBD = 12,
        SIG_SMC40 = 13,
        SIG_SME20 = 14,
        SIG_SME25 = 15,
        SIG_SME120 = 16,
        SIG_SME125 = 17,
        SIG_BRAKE = 18,
        SIG_TEMPERATURE = 19,
        SIG_TEMPERATURE_TM120 = 20,
        SIG_DQ = 21,
        SIG_TEMPERATURE_SME120 = 22,
        SIG_TEMPERATURE_SME125 = 23,
        SIG_INT_SMC10 = 24,
        SIG_INT_SMC20 = 25,
        SIG_INT_SMC30_TERMINALS = 26,
        SIG_INT_SMC30_SUBD = 27,
        SIG_INT_SMC30_TERMINALS_SUBD = 28,
    }
}
