/*
 * Helpers that keep load devices inside the load container of an axis. They place a device in the
 * container and prune other devices so each kind appears only once. They also decide whether a
 * device may be pasted, by matching the model types of the motion profile and mechanical system in
 * the container.
 */
using System;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Commons.SizerVersionHelper;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MotionProfile;
using Cyravex.Plugin;

namespace Desktop.Load.PlugIn.Types.ProjectTree;

public static class LoadProjectTreeHelpers
{
    /// <summary>
    /// Finds or creates the axis's load container, moves the device into it, then prunes the
    /// container's other devices. A null axis group throws before anything changes.
    /// </summary>
    public static void EnsureLoadDevicePlacedInLoadContainer(INameService nameService, IGraph graph,
        IReadOnlyDevice device, IReadOnlyGroup axisGroup)
    {
        ArgumentNullException.ThrowIfNull(axisGroup);

        // Maps each child group to its extensible form in the graph and takes the first one whose
        // type is LoadContainerGroupType.
        IExtensibleGroup loadContainer = axisGroup.GetGroups()
            .Select(g => graph.GetExtensibleGroup(g.Id))
            .FirstOrDefault(g => g.Type is LoadContainerGroupType);

        if (loadContainer == null)
        {
            // The factory is built with the write-version info of this graph, so a new container
            // is made for the graph's current version.
            IWriteVersionInfo writeVersionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
            LoadContainerGroupFactory factory = new LoadContainerGroupFactory(nameService, writeVersionInfo);
            loadContainer = factory.CreateGroup(graph.GetExtensibleGroup(axisGroup.Id), "ID_LoadContainer");

            if (loadContainer == null)
            {
                throw new InvalidOperationException("Failed to create Load Container in Axis");
            }
        }

        // Move the device into the Load Container group.
        graph.Move(device, loadContainer);
        // Remove duplicate devices in the LoadContainer.
        FixLoadContainerDevices(graph, device, loadContainer);
    }

    /// <summary>
    /// Removes every device in the group other than the pasted one, except a motion profile keeps
    /// mechanical systems and a mechanical system keeps motion profiles. Example: the group holds
    /// motion profile A and mechanical system B, and motion profile C is pasted; {A, B} stays {A,
    /// B} after excluding C, the filter drops B, and A is removed.
    /// </summary>
    public static void FixLoadContainerDevices(IGraph graph, IReadOnlyDevice pastedDevice,
        IReadOnlyGroup targetGroup)
    {
        ArgumentNullException.ThrowIfNull(targetGroup);
        var devicesInTargetGroup = targetGroup.GetDevices().Where(d => d.Id != pastedDevice.Id);
        // A motion profile and a mechanical system may sit side by side, but each kind may exist only once.
        if (pastedDevice.DeviceType.DeviceTypeId == Guids4Plugin.MotionProfileDeviceTypeId.ToString())
        {
            devicesInTargetGroup = devicesInTargetGroup.Where(d =>
                d.DeviceType.DeviceTypeId != Guids4Plugin.MechanicalSystemDeviceTypeId.ToString());
        }
        else if (pastedDevice.DeviceType.DeviceTypeId == Guids4Plugin.MechanicalSystemDeviceTypeId.ToString())
        {
            devicesInTargetGroup = devicesInTargetGroup.Where(d =>
                d.DeviceType.DeviceTypeId != Guids4Plugin.MotionProfileDeviceTypeId.ToString());
        }

        // ToArray runs the lazy query fully before Remove changes the group, so the filters see
        // the group as it was.
        graph.Remove(devicesInTargetGroup.ToArray());
    }

    /// <summary>
    /// Returns true only when the device is a load device type, carries the current sizer version,
    /// and its model type does not conflict with the counterpart already in the container. Example:
    /// the container's motion profile has model type X and the incoming mechanical system's
    /// definition gives Y; they differ, so the paste is refused.
    /// </summary>
    public static bool CanPasteIntoLoadContainer(IReadOnlyExtensibleGroup loadContainerGroup,
        IMechanicalSystemsLoader mechanicalSystemsLoader, IReadOnlyDevice device)
    {
        ArgumentNullException.ThrowIfNull(loadContainerGroup);
        ArgumentNullException.ThrowIfNull(device);

        ModelType? mechanicalSystemModelType = null, motionProfileModelType = null;
        // When several devices of one kind are present, the last one visited sets that kind's
        // model type.
        foreach (var loadContainerDevice in loadContainerGroup.GetDevices())
        {
            if (IsMechanicalSystem(loadContainerDevice))
            {
                mechanicalSystemModelType = GetMechanicalSystemModelType(loadContainerGroup, mechanicalSystemsLoader, loadContainerDevice);
            }
            else if (IsMotionProfile(loadContainerDevice))
            {
                motionProfileModelType = GetMotionProfileModelType(loadContainerGroup, loadContainerDevice);
            }
        }

        if (!Guids4Plugin.LoadDeviceIds.Any(g => g.ToString() == device.DeviceType.DeviceTypeId))
        {
            return false;
        }

        if (!Desktop.Common.Infrastructure.Commons.SizerVersionHelper.SizerVersionHelper.HasPropertyContainerTheCurrentSizerVersion(device))
        {
            return false;
        }

        if (IsMechanicalSystem(device))
        {
            // An incoming device with no model type is compared as ModelType.Undefined, while a
            // counterpart with no model type leaves HasValue false and skips the check.
            ModelType incomingMechanicalSystemModelType = GetMechanicalSystemModelType(loadContainerGroup, mechanicalSystemsLoader, device) ?? ModelType.Undefined;
            if (motionProfileModelType.HasValue && !motionProfileModelType.Value.Equals(incomingMechanicalSystemModelType))
            {
                return false;
            }
        }
        else if (IsMotionProfile(device))
        {
            ModelType incomingMotionProfileModelType = GetMotionProfileModelType(loadContainerGroup, device) ?? ModelType.Undefined;
            if (mechanicalSystemModelType.HasValue && !mechanicalSystemModelType.Value.Equals(incomingMotionProfileModelType))
            {
                return false;
            }
        }

        return true;
    }

    private static bool IsMechanicalSystem(IReadOnlyDevice device)
        => device.DeviceType.DeviceTypeId == Guids4Plugin.MechanicalSystemDeviceTypeId.ToString();

    private static bool IsMotionProfile(IReadOnlyDevice device)
        => device.DeviceType.DeviceTypeId == Guids4Plugin.MotionProfileDeviceTypeId.ToString();

    /// <summary>
    /// Falls back to the group's first mechanical system when none is passed in. It returns null
    /// when there is no such device or no "MechSysDefinitionName" is stored; otherwise it returns
    /// the model type of the loader's definition.
    /// </summary>
    private static ModelType? GetMechanicalSystemModelType(IReadOnlyExtensibleGroup loadContainerGroup,
        IMechanicalSystemsLoader mechanicalSystemsLoader, IReadOnlyDevice mechanicalSystem = null)
    {
        mechanicalSystem ??= loadContainerGroup.GetDevices().FirstOrDefault(d =>
            d.DeviceType.DeviceTypeId == Guids4Plugin.MechanicalSystemDeviceTypeId.ToString());

        if (mechanicalSystem != null)
        {
            string mechSysDefinitionName = mechanicalSystem.RestoreString("MechSysDefinitionName");
            if (mechSysDefinitionName != null)
            {
                return mechanicalSystemsLoader.GetMechanicalSystemDefinition(mechanicalSystem.DeviceType.DeviceTypeId,
                        mechSysDefinitionName)
                    .ModelType;
            }
        }

        return null;
    }

    /// <summary>
    /// Reads the stored "MotionProfile" string and deserializes it. It returns null when the string
    /// is missing or deserialization yields null.
    /// </summary>
    private static ModelType? GetMotionProfileModelType(IReadOnlyExtensibleGroup loadContainerGroup,
        IReadOnlyDevice motionProfile = null)
    {
        motionProfile ??= loadContainerGroup.GetDevices().FirstOrDefault(d => d.DeviceType.DeviceTypeId == Guids4Plugin.MotionProfileDeviceTypeId.ToString());

        string motionProfileString = motionProfile.RestoreString("MotionProfile");
        if (motionProfileString == null)
        {
            return null;
        }
        
        var mp = motionProfileString.DeserializeData<Shared.Load.DomainModel.MotionProfile.MotionProfile>();
        return mp?.ModelType;
    }
}
