/*
 * Migrates the 24 V setup of Combi line modules in a device graph. Migrate picks the line modules
 * whose TypeOfConstruction restores to Combi and finds the 24 V device in each one's group. It
 * then runs three steps in order: it removes the AIM and VSM consumer containers, tidies the
 * external consumer container, and cuts terminal adapter connections to motor modules that are not
 * masters. Each step looks containers up again, so it works on whatever the earlier steps left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Common.DomainModel;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.PropertyNames;
using Shared.Common.PlugIn;
namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_10VersionObjects;

internal static class Combi24VMigrationHelper
{
    /// <summary>
    /// Category passed to GetLogicalConnections when MigrateExternal24VPort checks whether the
    /// external container has any connections.
    /// </summary>
    private static readonly Guid DcLink24VTerminalAdaptersGuid =
        new("D874ACA6-2252-4D5F-9AEE-3A80116871FD");

    private const String LineModuleDeviceTypeId = "6c3abdf6-66f1-11e7-9598-0800200c9a66";
    private const String DcLink24VDeviceTypeId = "A6C63D93-6E98-4C44-9C39-7212DE289BEC";

    private const String ContainerTypeDcLink24VConsumerGroup = "DcLink24VConsumerGroup";

    private const String ContainerType24vAimConsumers = "Aim24V";
    private const String ContainerType24vVsmConsumers = "Vsm24V";

    private const String PropertyTypeOfConstruction = "TypeOfConstruction";

    private const String PropertyIsCombiExternal = "IsCombiExternal";

    private const String PropertyCreationTime = "CreationTime";

    private const String TerminalAdapterMlfb = "6SL3162-2AA00-0AA0";

    private const string MotorModuleDeviceTypeId = "6c3a96ea-66f1-11e7-9598-0800200c9a66";

    public static void Migrate(IGraph graph)
    {
        foreach (IDevice lineModule in GetCombiLineModules(graph))
        {
            // The 24 V device is searched for among the devices of the line module's own group;
            // the cast expects that group to be an IExtensibleGroup.
            IDevice? dclink24VDevice = ((IExtensibleGroup)lineModule.GetGroup()!).GetDevices()
                .FirstOrDefault((IDevice d) => d.DeviceType.HasTypeId(DcLink24VDeviceTypeId));
            // A Combi line module without a 24 V device is skipped; the line modules after it
            // are still migrated.
            if (dclink24VDevice == null)
            {
                continue;
            }

            RemoveAimAndVsmPorts(dclink24VDevice);
            MigrateExternal24VPort(dclink24VDevice);
            MigrateCombiSlaveExternalAxis(graph, dclink24VDevice);
        }
    }

    /// <summary>
    /// Finds the external container, which is a consumer group whose IsCombiExternal flag is true;
    /// a missing flag counts as false. For each target of its terminal adapter connections, it
    /// takes the first motor module in the target's group. The connection is cut unless that module
    /// is a master, and targets without a motor module keep their connection.
    /// </summary>
    private static void MigrateCombiSlaveExternalAxis(IGraph graph, IDevice dclink24VDevice)
    {
        IArticleContainer? externalPort = dclink24VDevice.GetContainers()
            .Where((IArticleContainer x) => x.ContainerType == ContainerTypeDcLink24VConsumerGroup)
            .FirstOrDefault((IArticleContainer x) => x.RestoreBool(PropertyIsCombiExternal) ?? false);

        if (externalPort == null)
        {
            return;
        }

        LogicalConnectionWrapper logicalConnectionWrapper = new(externalPort, LogicalConnectionGuids.DcLink24VTerminalAdapters);
        IEnumerable<String> outgoingConnections = logicalConnectionWrapper.GetConnections()
            .Select((ILogicalConnection x) => x.Target.Id);

        foreach (String targetId in outgoingConnections)
        {
            IDevice? motorModule = ((IExtensibleGroup)graph.GetExtensibleGroup(targetId)).GetDevices()
                .FirstOrDefault((IDevice x) => x.DeviceType.DeviceTypeId == MotorModuleDeviceTypeId);

            if (motorModule is null || IsMaster(motorModule))
            {
                continue;
            }

            logicalConnectionWrapper.Disconnect(targetId);
        }
    }

    /// <summary>
    /// A motor module counts as a master when it has a container of type MotorModule holding at
    /// least one article. Having no such container, or having an empty one, means it is not a
    /// master.
    /// </summary>
    private static Boolean IsMaster(IReadOnlyDevice motorModule)
    {
        ArgumentNullException.ThrowIfNull(motorModule, nameof(motorModule));

        IReadOnlyArticleContainer? masterArticleCarrier = motorModule.GetContainers()
            .FirstOrDefault((IReadOnlyArticleContainer x) => x.ContainerType == "MotorModule");

        if (masterArticleCarrier is null)
        {
            return false;
        }

        return masterArticleCarrier.GetArticles().Any();
    }

    /// <summary>
    /// ToArray takes the list of line modules once, so changes Migrate makes to the graph don't
    /// alter which modules are visited. A device without a stored TypeOfConstruction yields the
    /// enum's default through GetValueOrDefault.
    /// </summary>
    private static IDevice[] GetCombiLineModules(IGraph graph)
    {
        IEnumerable<IDevice> devices = graph.GetDevices();
        return devices.Where(delegate (IDevice d)
        {
            if (!d.DeviceType.HasTypeId(LineModuleDeviceTypeId))
            {
                return false;
            }
            LegacyTypeOfConstruction? legacyTypeOfConstruction = ((IReadOnlyPropertyContainer)d).RestoreEnum<LegacyTypeOfConstruction>(PropertyTypeOfConstruction);
            if (legacyTypeOfConstruction.GetValueOrDefault() == LegacyTypeOfConstruction.Combi)
            {
                return true;
            }

            return false;
        }).ToArray();
    }

    /// <summary>
    /// Removes every container of the Aim24V or Vsm24V type in one Remove call; when there are
    /// none, an empty array is passed.
    /// </summary>
    private static void RemoveAimAndVsmPorts(IDevice dclink24VDevice)
    {
        IArticleContainer[] array = (from x in dclink24VDevice.GetContainers()
                                     where x.ContainerType == ContainerType24vAimConsumers || x.ContainerType == ContainerType24vVsmConsumers
                                     select x).ToArray();
        dclink24VDevice.Remove(array);
    }

    /// <summary>
    /// Uses the same external-container test as MigrateCombiSlaveExternalAxis. A container with no
    /// terminal adapter connections is removed. A connected but empty one gets a foreign terminal
    /// adapter article with a 24 V DC interface and a UTC creation time. A connected container that
    /// already has articles is left as it is.
    /// </summary>
    private static void MigrateExternal24VPort(IDevice dclink24VDevice)
    {
        IArticleContainer? articleContainer = dclink24VDevice.GetContainers().FirstOrDefault((x) => x.ContainerType == ContainerTypeDcLink24VConsumerGroup && (x.RestoreBool(PropertyIsCombiExternal) ?? false));
        if (articleContainer == null)
        {
            return;
        }

        if (articleContainer.GetLogicalConnections(DcLink24VTerminalAdaptersGuid).ToArray().Length == 0)
        {
            dclink24VDevice.Remove(articleContainer);
        }
        else if (!articleContainer.GetArticles().Any())
        {
            IArticle article = articleContainer.CreateForeignArticle(TerminalAdapterMlfb);
            article.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
            article.StoreDateTime(PropertyCreationTime, TimeProvider.System.GetUtcNow().UtcDateTime);
        }
    }
}
