/*
 * Extension predicates classify project tree items, which are either devices or groups. They
 * compare device type ids or sizer group type ids with Guids4Plugin constants, or delegate to
 * group-level extension methods. AsDevice and AsExtensibleGroup unwrap an item, and most
 * predicates return false for null items or items of the wrong kind instead of throwing. GetParent
 * and IsTheOnlyChildWithType throw NotSupportedException for items that are neither device nor
 * group. Composite checks such as IsGantryAxis and IsMainSubAxis combine a check on the parent
 * with IsAxis.
 */
using System;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.PlugIn.Types.Extensions;

public static class ProjectTreeExtensions
{
    public static bool IsRegularGroup(this IProjectTreeGroup group)
    {
        if (group == null)
        {
            return false;
        }
        return group.Group.IsRegularGroup();
    }

    public static bool IsMultiGroupComponent(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        // A device item can match only through IsPS24V, because the other three checks need an
        // extensible group.
        return item.IsControlElectronics() || item.IsDcLink() || item.IsPS24V() || item.IsSingleAxisWithCUA();
    }

    public static bool IsDcLinkComponent(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        // A line module is recognised as a device and an axis as a group, so either kind of tree
        // item can qualify.
        return item.IsLineModule() || item.IsAxis();
    }

    public static bool IsAxis(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        // The group's Type must implement ISizerGroup; any other type object makes the result
        // false.
        ISizerGroup? sizerGroup = item.AsExtensibleGroup()?.Type as ISizerGroup;
        return sizerGroup != null && sizerGroup.TypeId == Guids4Plugin.AxisGroupTypeId;
    }

    public static bool IsGantryAxis(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        // GetParent runs first and throws for items that are neither device nor group, so IsAxis
        // is only reached for supported items.
        return item.GetParent().IsGantryGroup() && item.IsAxis();
    }

    public static bool IsGantryGroup(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        IReadOnlyExtensibleGroup readOnlyExtensibleGroup = item.AsExtensibleGroup();
        if (readOnlyExtensibleGroup == null)
        {
            return false;
        }
        return readOnlyExtensibleGroup.IsGantryGroup();
    }

    public static bool IsMainSubGroup(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        IReadOnlyExtensibleGroup readOnlyExtensibleGroup = item.AsExtensibleGroup();
        if (readOnlyExtensibleGroup == null)
        {
            return false;
        }
        return readOnlyExtensibleGroup.IsMainSubGroup();
    }

    public static bool IsMainSubAxis(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        return item.GetParent().IsMainSubGroup() && item.IsAxis();
    }

    public static bool IsPS24V(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        // Device type ids are compared as strings, so the Guid constant goes through ToString and
        // its default hyphenated format must match exactly; a non-device gives null and therefore
        // false.
        return item.AsDevice()?.DeviceType.DeviceTypeId == Guids4Plugin.PowerSupply24VDeviceTypeId.ToString();
    }

    public static bool IsControlElectronics(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        ISizerGroup? sizerGroup = item.AsExtensibleGroup()?.Type as ISizerGroup;
        return sizerGroup != null && sizerGroup.TypeId == Guids4Plugin.ControlElectronicsGroupTypeId;
    }

    public static bool IsControlUnit(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        return item.AsDevice()?.DeviceType.DeviceTypeId == Guids4Plugin.ControlUnitDeviceTypeId.ToString();
    }

    public static bool IsIntegratedCu(this IProjectTreeItem item)
    {
        // This cast checks the concrete ProjectTreeDevice class, so other IProjectTreeDevice
        // implementations return false; a null item also returns false here.
        ProjectTreeDevice projectTreeDevice = item as ProjectTreeDevice;
        if (projectTreeDevice == null || projectTreeDevice.Device?.DeviceType.DeviceTypeId != Guids4Plugin.ControlUnitDeviceTypeId.ToString())
        {
            return false;
        }
        // Only a control unit whose stored ControlUnitType property is Integrated
        // counts as integrated.
        return ((IReadOnlyPropertyContainer)projectTreeDevice.Device).RestoreEnum<ControlUnitType>("ControlUnitType") == ControlUnitType.Integrated;
    }

    public static bool IsDcLink(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        IReadOnlyExtensibleGroup readOnlyExtensibleGroup = item.AsExtensibleGroup();
        if (readOnlyExtensibleGroup == null)
        {
            return false;
        }
        return readOnlyExtensibleGroup.IsDcLink();
    }

    public static bool IsMultiAxisDcLink(this IProjectTreeItem item)
    {
        // There is no explicit null guard: for a null item AsExtensibleGroup returns null, so the
        // result is false.
        IReadOnlyExtensibleGroup readOnlyExtensibleGroup = item.AsExtensibleGroup();
        if (readOnlyExtensibleGroup == null)
        {
            return false;
        }
        return readOnlyExtensibleGroup.IsMultiAxisDcLink();
    }

    public static bool HasAxis(this IProjectTreeItem item)
    {
        IReadOnlyExtensibleGroup readOnlyExtensibleGroup = item.AsExtensibleGroup();
        if (readOnlyExtensibleGroup == null)
        {
            return false;
        }
        return readOnlyExtensibleGroup.HasAxis();
    }

    public static bool IsCoupledSingleAxisDcLink(this IProjectTreeItem item)
    {
        IReadOnlyExtensibleGroup readOnlyExtensibleGroup = item.AsExtensibleGroup();
        if (readOnlyExtensibleGroup == null)
        {
            return false;
        }
        return readOnlyExtensibleGroup.IsCoupledSingleAxisDcLink();
    }

    public static bool IsLineModule(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        return item.AsDevice()?.DeviceType.DeviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString();
    }

    public static IReadOnlyGroup? GetParent(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return null;
        }
        // A device reports the group it belongs to, and a group reports its parent group; any
        // other item type throws.
        IReadOnlyGroup result = ((!(item is IProjectTreeDevice projectTreeDevice)) ? (((item is IProjectTreeGroup projectTreeGroup) ? projectTreeGroup.Group.GetParent() : throw new NotSupportedException("Tree item type: " + ((object)item).GetType().Name + " is not supported")) ?? null) : projectTreeDevice.Device.GetGroup());
        return result;
    }

    public static bool IsInRegularGroup(this IProjectTreeItem item)
    {
        if (item == null)
        {
            return false;
        }
        IReadOnlyGroup parent = item.GetParent();
        // An item with no parent, such as a group whose GetParent returns null, is not in a
        // regular group.
        if (parent == null)
        {
            return false;
        }
        return parent.IsRegularGroup();
    }

    public static bool IsSingleAxisWithCUA(this IProjectTreeItem item)
    {
        IReadOnlyExtensibleGroup readOnlyExtensibleGroup = item.AsExtensibleGroup();
        if (readOnlyExtensibleGroup == null)
        {
            return false;
        }
        return readOnlyExtensibleGroup.IsSingleAxisWithCUA();
    }

    public static IReadOnlyDevice? AsDevice(this IProjectTreeItem item)
    {
        // Gives null both for a null item and for any item that is not a device.
        return (item as IProjectTreeDevice)?.Device;
    }

    public static IReadOnlyExtensibleGroup? AsExtensibleGroup(this IProjectTreeItem item)
    {
        // Gives null for devices, for null items and for groups whose Group is not an
        // IReadOnlyExtensibleGroup.
        return (item as IProjectTreeGroup)?.Group as IReadOnlyExtensibleGroup;
    }

    public static bool IsMultiGroupWithKind(this IProjectTreeItem item, MultiAxisGroupKind kind)
    {
        IReadOnlyExtensibleGroup readOnlyExtensibleGroup = item.AsExtensibleGroup();
        if (readOnlyExtensibleGroup == null)
        {
            return false;
        }
        return readOnlyExtensibleGroup.IsMultiGroupWithKind(kind);
    }

    public static bool IsTheOnlyChildWithType(this IProjectTreeItem item, string typeId)
    {
        // An empty type id returns false before any child lookup.
        if (item == null || string.IsNullOrEmpty(typeId))
        {
            return false;
        }
        // The device path is tried first, then the group path; an item of neither kind throws
        // NotSupportedException.
        return (item as IProjectTreeDevice)?.Device.IsTheOnlyChildWithType(typeId) ?? ((item as IProjectTreeGroup)?.Group.IsTheOnlyChildWithType(typeId) ?? throw new NotSupportedException("Tree item type: " + ((object)item).GetType().Name + " is not supported"));
    }
}
