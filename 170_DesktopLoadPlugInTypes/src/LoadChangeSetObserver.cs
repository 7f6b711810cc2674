/*
 * Turns a graph change set into notifications about axes whose additional loads, mechanics or
 * motion profiles were added or removed. CheckGraphChanges runs three handlers that add into one
 * shared result set. Each handler collects (axis id, {device id, Created/Deleted}) entries from
 * created and removed devices and from created or dissolved gantry and main/sub axis groups. It
 * then passes them, with its own notification object types, to the base class's AddNotifications.
 * When an axis sits under a load distribution group, the change is fanned out to every axis beside
 * it, and storage changes produce no notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.PlugIn.Types.Extensions;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Load.DomainModel;
using Cyravex.Plugin;
using Desktop.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.PlugIn.Types;

/// <summary>
/// Holds no instance state, so successive calls do not affect each other.
/// </summary>
public class LoadChangeSetObserver : ChangeSetObserver, ILoadChangeSetObserver, IChangeSetObserver
{
	/// <summary>
	/// Device types that count as additional loads when no specific mechanics type is given. Ids
	/// are parsed with Guid.TryParse before the lookup, so a type id that is not a Guid never
	/// matches.
	/// </summary>
	private static readonly HashSet<Guid> AdditionalLoadCycleDeviceTypes = new HashSet<Guid> { Guids4Plugin.LoadCycleDeviceTypeId, Guids4Plugin.LoadCycleImportDeviceTypeId, Guids4Plugin.ConstantLoadDeviceTypeId, Guids4Plugin.LoadCharacteristicDeviceTypeId, Guids4Plugin.SpindleWithLoadPointsDeviceTypeId };

	public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
	{
		// All three handlers add into this set, so equal OccurredNotifications collapse as far as
		// that type's equality allows.
		HashSet<OccurredNotifications> changeNotifications = new HashSet<OccurredNotifications>();
		HandleAdditionalLoadChanges(changeSet, changeNotifications);
		HandleMechanicalSystemChanges(changeSet, changeNotifications);
		HandleMotionProfileChanges(changeSet, changeNotifications);
		return changeNotifications;
	}

	/// <summary>
	/// Passing no mechanics type to the gantry and main/sub checks makes them look for any device
	/// type in AdditionalLoadCycleDeviceTypes.
	/// </summary>
	private void HandleAdditionalLoadChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
	{
		// Notification object types for this handler; all three handlers share the first value and
		// differ in the second.
		HashSet<int> notificationObjectTypes = new HashSet<int> { 60000, 60001 };
		HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> axisChanges = WereAdditionalLoadsCreatedOrRemoved(changeSet);
		axisChanges.UnionWith(WereGantryAxesCreatedOrRemoved(changeSet));
		axisChanges.UnionWith(WereMainSubAxesCreatedOrRemoved(changeSet));
		ChangeSetObserver.AddNotifications(changeNotifications, axisChanges, notificationObjectTypes);
	}

	/// <summary>
	/// Direct device changes are checked for both the mechanical-data and the
	/// spindle-with-load-points sizer types, but the gantry and main/sub checks only use the
	/// mechanical-data type.
	/// </summary>
	private void HandleMechanicalSystemChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
	{
		HashSet<int> notificationObjectTypes = new HashSet<int> { 60000, 60002 };
		HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> axisChanges = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
		axisChanges.UnionWith(WereMechanicsCreatedOrRemoved(changeSet, MechanicalDataDeviceType.SizerDeviceTypeId));
		axisChanges.UnionWith(WereMechanicsCreatedOrRemoved(changeSet, SpindleWithLoadPointsDeviceType.SizerDeviceTypeId));
		axisChanges.UnionWith(WereGantryAxesCreatedOrRemoved(changeSet, MechanicalDataDeviceType.SizerDeviceTypeId));
		axisChanges.UnionWith(WereMainSubAxesCreatedOrRemoved(changeSet, MechanicalDataDeviceType.SizerDeviceTypeId));
		ChangeSetObserver.AddNotifications(changeNotifications, axisChanges, notificationObjectTypes);
	}

	/// <summary>
	/// Same pattern as the mechanics handler, with the motion profile sizer type as the single
	/// device type.
	/// </summary>
	private void HandleMotionProfileChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
	{
		HashSet<int> notificationObjectTypes = new HashSet<int> { 60000, 60003 };
		HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> axisChanges = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
		axisChanges.UnionWith(WereMechanicsCreatedOrRemoved(changeSet, MotionProfileDeviceType.SizerDeviceTypeId));
		axisChanges.UnionWith(WereGantryAxesCreatedOrRemoved(changeSet, MotionProfileDeviceType.SizerDeviceTypeId));
		axisChanges.UnionWith(WereMainSubAxesCreatedOrRemoved(changeSet, MotionProfileDeviceType.SizerDeviceTypeId));
		ChangeSetObserver.AddNotifications(changeNotifications, axisChanges, notificationObjectTypes);
	}

	/// <summary>
	/// A load device sits in a container group whose parent is the axis, so for created devices the
	/// axis is the parent of the device's group.
	/// </summary>
	private static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> WereAdditionalLoadsCreatedOrRemoved(GraphChangeSet changes)
	{
		// Tuple equality compares the axis id and the inner HashSet, and HashSet compares by
		// reference, so entries for the same axis and device stay separate elements instead of
		// being merged.
		HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> changedMotionProfiles = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
		if (changes == null)
		{
			return changedMotionProfiles;
		}
		IEnumerable<(string LoadId, IReadOnlyGroup Axis)> idAndLoadAndParentAxisTuples = from device in changes.CreatedDevices
			where Guid.TryParse(device.DeviceType.DeviceTypeId, out var deviceTypeId) && AdditionalLoadCycleDeviceTypes.Contains(deviceTypeId) && device.GetGroup()?.GetParent() != null
			select (LoadId: device.Id, Axis: device.GetGroup()?.GetParent());
		changedMotionProfiles.UnionWith(CollectRelevantChanges(idAndLoadAndParentAxisTuples));
		// A removed device whose container group was removed too: the axis is the parent recorded
		// in that group's removal, because the removed group no longer reports a live parent.
		idAndLoadAndParentAxisTuples = changes.RemovedDevices.Where((DeviceRemoval deviceRemoval) => Guid.TryParse(deviceRemoval.Device.DeviceType.DeviceTypeId, out var deviceTypeId) && AdditionalLoadCycleDeviceTypes.Contains(deviceTypeId) && changes.RemovedGroups.FirstOrDefault((GroupRemoval x) => x.Group.Id == deviceRemoval.Group.Id)?.ParentGroup?.Id != null).Select((DeviceRemoval deviceRemoval) => ValueTuple.Create(deviceRemoval.Device.Id, changes.RemovedGroups.First((GroupRemoval x) => x.Group.Id == deviceRemoval.Group.Id).ParentGroup));
		changedMotionProfiles.UnionWith(CollectRelevantChanges(idAndLoadAndParentAxisTuples, ObjectChangeType.Deleted));
		// A removed device that hung directly in an axis group (its GroupTypeId equals the axis
		// group type): the removal's own group is the axis. A device matching both queries is
		// added twice.
		idAndLoadAndParentAxisTuples = changes.RemovedDevices.Where((DeviceRemoval deviceRemoval) => Guid.TryParse(deviceRemoval.Device.DeviceType.DeviceTypeId, out var deviceTypeId) && AdditionalLoadCycleDeviceTypes.Contains(deviceTypeId) && Equals(deviceRemoval.Group.GetProperty("GroupTypeId"), Guids4Plugin.AxisGroupTypeId.ToString())).Select((DeviceRemoval deviceRemoval) => ValueTuple.Create(deviceRemoval.Device.Id, deviceRemoval.Group));
		changedMotionProfiles.UnionWith(CollectRelevantChanges(idAndLoadAndParentAxisTuples, ObjectChangeType.Deleted));
		return changedMotionProfiles;
	}

	/// <summary>
	/// Unlike the additional-load check, device types are matched by string equality with
	/// Guid.ToString(), which is lowercase and hyphenated, so an id stored in another format does
	/// not match.
	/// </summary>
	private static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> WereMechanicsCreatedOrRemoved(GraphChangeSet changeSet, Guid mechanicsDeviceTypeId)
	{
		if (changeSet == null)
		{
			throw new ArgumentNullException("changeSet");
		}
		HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> axisChanges = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
		// Created devices of the given type whose group has a parent; that parent is taken as the
		// axis.
		IEnumerable<(string LoadId, IReadOnlyGroup ParentAxis)> idAndLoadAndParentAxisTuples = from device in changeSet.CreatedDevices
			where device.DeviceType.DeviceTypeId == mechanicsDeviceTypeId.ToString() && device.GetGroup()?.GetParent() != null
			select ValueTuple.Create(device.Id, device.GetGroup()?.GetParent());
		axisChanges.UnionWith(CollectRelevantChanges(idAndLoadAndParentAxisTuples));
		foreach (DeviceRemoval mechanicsRemoval in changeSet.RemovedDevices.Where((DeviceRemoval deviceRemoval) => deviceRemoval.Device.DeviceType.DeviceTypeId == mechanicsDeviceTypeId.ToString()))
		{
			// Finds the axis through the removed device's group, which was either removed as well
			// or still exists with a recorded change.
			IReadOnlyGroup axisForDeletedLoadDevice = GetAxisForDeletedLoadDevice(changeSet, mechanicsRemoval.Group.Id);
			// Neither lookup found the group, so this removal yields no entry.
			if (axisForDeletedLoadDevice == null)
			{
				continue;
			}
			// Example: if the axis's parent is a load distribution group with children A1 and A2
			// (axes) and C (not an axis), entries go to A1 and A2, each with the removed device as
			// Deleted. Otherwise only the axis itself gets one entry.
			if (!axisForDeletedLoadDevice.GetParent().IsLoadDistributionGroup())
			{
				axisChanges.UnionWith(new Tuple<string, HashSet<ObjectExistenceEntry>>[1]
				{
					new Tuple<string, HashSet<ObjectExistenceEntry>>(axisForDeletedLoadDevice.Id, new HashSet<ObjectExistenceEntry> { new ObjectExistenceEntry(mechanicsRemoval.Device.Id, ObjectChangeType.Deleted) })
				});
				continue;
			}
			foreach (IReadOnlyGroup siblingAxis in axisForDeletedLoadDevice.GetParent().GetGroups().Where((IReadOnlyGroup x) => x.IsAxis()))
			{
				axisChanges.UnionWith(new Tuple<string, HashSet<ObjectExistenceEntry>>[1]
				{
					new Tuple<string, HashSet<ObjectExistenceEntry>>(siblingAxis.Id, new HashSet<ObjectExistenceEntry> { new ObjectExistenceEntry(mechanicsRemoval.Device.Id, ObjectChangeType.Deleted) })
				});
			}
		}
		return axisChanges;
	}

	/// <summary>
	/// Turns (device id, axis) pairs into per-axis entries of the given change type. It uses the
	/// same fan-out over load distribution groups as the mechanics removal loop, and axis must be
	/// non-null.
	/// </summary>
	private static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> CollectRelevantChanges(IEnumerable<(string LoadId, IReadOnlyGroup ParentAxis)> loadAxisPairs, ObjectChangeType objectChangeType = ObjectChangeType.Created)
	{
		HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> axisChanges = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
		foreach (var loadAxisPair in loadAxisPairs)
		{
			var (loadId, axis) = loadAxisPair;
			if (!axis.GetParent().IsLoadDistributionGroup())
			{
				axisChanges.UnionWith(new Tuple<string, HashSet<ObjectExistenceEntry>>[1]
				{
					new Tuple<string, HashSet<ObjectExistenceEntry>>(axis.Id, new HashSet<ObjectExistenceEntry> { new ObjectExistenceEntry(loadId, objectChangeType) })
				});
				continue;
			}
			foreach (IReadOnlyGroup siblingAxis in axis.GetParent().GetGroups().Where((IReadOnlyGroup x) => x.IsAxis()))
			{
				axisChanges.UnionWith(new Tuple<string, HashSet<ObjectExistenceEntry>>[1]
				{
					new Tuple<string, HashSet<ObjectExistenceEntry>>(siblingAxis.Id, new HashSet<ObjectExistenceEntry> { new ObjectExistenceEntry(loadId, objectChangeType) })
				});
			}
		}
		return axisChanges;
	}

	/// <summary>
	/// Gantry groups keep the load container on the leading axis. A change of the IsLeadingAxis
	/// property on another group is taken as the remaining leading axis.
	/// </summary>
	private static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> WereGantryAxesCreatedOrRemoved(GraphChangeSet changes, Guid? mechanicsDeviceTypeId = null)
	{
		return WereAxesCreatedOrRemoved(changes, (IReadOnlyGroup g) => g.IsGantryGroup(), (IReadOnlyGroup g) => g.GetLeadingAxis(), Guids4Plugin.GantryGroupTypeId.ToString(), "IsLeadingAxis", mechanicsDeviceTypeId);
	}

	/// <summary>
	/// Same as the gantry check, but for main/sub groups, keyed on the main axis and the IsMainAxis
	/// property.
	/// </summary>
	private static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> WereMainSubAxesCreatedOrRemoved(GraphChangeSet changes, Guid? mechanicsDeviceTypeId = null)
	{
		return WereAxesCreatedOrRemoved(changes, (IReadOnlyGroup g) => g.IsMainSubGroup(), (IReadOnlyGroup g) => g.GetMainAxis(), Guids4Plugin.MainSubGroupTypeId.ToString(), "IsMainAxis", mechanicsDeviceTypeId);
	}

	/// <summary>
	/// A null mechanicsDeviceTypeId means any additional-load device type; otherwise only that
	/// exact type id counts as the load.
	/// </summary>
	private static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> WereAxesCreatedOrRemoved(GraphChangeSet changes, Func<IReadOnlyGroup, bool> isGroupType, Func<IReadOnlyGroup, IReadOnlyGroup> getPrimaryAxis, string parentGroupTypeId, string primaryAxisIdentifierKey, Guid? mechanicsDeviceTypeId = null)
	{
		HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> axisChanges = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
		// For a new group, the load found under its primary axis's load container is reported as
		// Created on every axis member. Example: a new gantry of X1 (leading, holding load L) and
		// X2 gives entries X1 to L and X2 to L.
		foreach (IReadOnlyGroup createdGroup in changes.CreatedGroups)
		{
			if (!isGroupType(createdGroup))
			{
				continue;
			}
			IReadOnlyGroup primaryAxis = getPrimaryAxis(createdGroup);
			IReadOnlyGroup loadContainerGroup = primaryAxis?.GetGroups().FirstOrDefault((IReadOnlyGroup x) => Equals(x.GetProperty("GroupTypeId"), Guids4Plugin.LoadContainerGroupTypeId.ToString()));
			IReadOnlyDevice loadDeviceFromLoadGroup = GetLoadDeviceFromLoadGroup(loadContainerGroup, mechanicsDeviceTypeId);
			// No primary axis, no container or no matching device means no entries for this group.
			if (loadDeviceFromLoadGroup != null)
			{
				foreach (IReadOnlyGroup memberAxis in createdGroup.GetGroups().Where((IReadOnlyGroup x) => x.IsAxis()))
				{
					axisChanges.UnionWith(new Tuple<string, HashSet<ObjectExistenceEntry>>[1]
					{
						new Tuple<string, HashSet<ObjectExistenceEntry>>(memberAxis.Id, new HashSet<ObjectExistenceEntry> { new ObjectExistenceEntry(loadDeviceFromLoadGroup.Id, ObjectChangeType.Created) })
					});
				}
			}
		}
		// ToList takes a snapshot of the removals before iterating.
		foreach (GroupRemoval groupRemoval in changes.RemovedGroups.ToList())
		{
			// Only an axis group removed from a parent of the requested group type is considered;
			// a removal with either group missing is skipped.
			if (groupRemoval.ParentGroup == null || groupRemoval.Group == null || groupRemoval.ParentGroup.GetProperty("GroupTypeId") != parentGroupTypeId || groupRemoval.Group.GetProperty("GroupTypeId") != Guids4Plugin.AxisGroupTypeId.ToString())
			{
				continue;
			}
			// Takes the first change of the primary-axis property on any other group in the whole
			// change set, not limited to this parent. The result may be null.
			GroupChange leadingAxis = changes.GroupChanges.FirstOrDefault((GroupChange x) => x.PropertyName == primaryAxisIdentifierKey && x.Group.Id != groupRemoval.Group.Id);
			// The load comes from that axis's container or, when no such change exists, from the
			// removed devices.
			IReadOnlyDevice loadDevice = GetLoadDevice(changes, leadingAxis, mechanicsDeviceTypeId);
			if (loadDevice != null)
			{
				axisChanges.UnionWith(new Tuple<string, HashSet<ObjectExistenceEntry>>[1]
				{
					new Tuple<string, HashSet<ObjectExistenceEntry>>(groupRemoval.Group.Id, new HashSet<ObjectExistenceEntry> { new ObjectExistenceEntry(loadDevice.Id, ObjectChangeType.Deleted) })
				});
				// Both the removed axis and the remaining primary axis get a Deleted entry for the
				// same load.
				if (leadingAxis != null)
				{
					axisChanges.UnionWith(new Tuple<string, HashSet<ObjectExistenceEntry>>[1]
					{
						new Tuple<string, HashSet<ObjectExistenceEntry>>(leadingAxis.Group.Id, new HashSet<ObjectExistenceEntry> { new ObjectExistenceEntry(loadDevice.Id, ObjectChangeType.Deleted) })
					});
				}
			}
		}
		return axisChanges;
	}

	private static IReadOnlyDevice GetLoadDevice(GraphChangeSet changes, GroupChange leadingAxis, Guid? mechanicsDeviceTypeId)
	{
		// Without a primary-axis change, the first removed device of the load type anywhere in the
		// change set is used, whichever group it came from.
		if (leadingAxis == null)
		{
			return changes.RemovedDevices.FirstOrDefault((DeviceRemoval x) => IsLoadDevice(x.Device, mechanicsDeviceTypeId))?.Device;
		}
		IReadOnlyGroup group = leadingAxis.Group;
		IReadOnlyGroup loadContainerGroup = group?.GetGroups().FirstOrDefault((IReadOnlyGroup x) => Equals(x.GetProperty("GroupTypeId"), Guids4Plugin.LoadContainerGroupTypeId.ToString()));
		return GetLoadDeviceFromLoadGroup(loadContainerGroup, mechanicsDeviceTypeId);
	}

	/// <summary>
	/// A null group gives null. With a type id, the first device whose type id string equals it is
	/// returned; without one, the first device of any additional-load type.
	/// </summary>
	private static IReadOnlyDevice GetLoadDeviceFromLoadGroup(IReadOnlyGroup loadGroup, Guid? mechanicsDeviceTypeId)
	{
		if (mechanicsDeviceTypeId.HasValue)
		{
			return loadGroup?.GetDevices().FirstOrDefault((IReadOnlyDevice x) => x.DeviceType.DeviceTypeId == mechanicsDeviceTypeId.ToString());
		}
		return loadGroup?.GetDevices().FirstOrDefault((IReadOnlyDevice device) => Guid.TryParse(device.DeviceType.DeviceTypeId, out var deviceTypeId) && AdditionalLoadCycleDeviceTypes.Contains(deviceTypeId));
	}

	/// <summary>
	/// Applies the same device test as GetLoadDeviceFromLoadGroup to a single device.
	/// </summary>
	private static bool IsLoadDevice(IReadOnlyDevice loadDevice, Guid? mechanicsDeviceTypeId)
	{
		if (mechanicsDeviceTypeId.HasValue)
		{
			return loadDevice.DeviceType.DeviceTypeId == mechanicsDeviceTypeId.ToString();
		}
		return Guid.TryParse(loadDevice.DeviceType.DeviceTypeId, out var deviceTypeId) && AdditionalLoadCycleDeviceTypes.Contains(deviceTypeId);
	}

	/// <summary>
	/// id is the removed device's group id. A removed group yields the parent recorded at removal;
	/// otherwise the live parent of a group with a recorded change is used; otherwise the result is
	/// null.
	/// </summary>
	private static IReadOnlyGroup GetAxisForDeletedLoadDevice(GraphChangeSet changeSet, string id)
	{
		IReadOnlyGroup result = changeSet.RemovedGroups.FirstOrDefault((GroupRemoval x) => x.Group.Id == id)?.ParentGroup;
		if (result != null)
		{
			return result;
		}
		return changeSet.GroupChanges.FirstOrDefault((GroupChange x) => x.Group.Id == id)?.Group.GetParent();
	}

	/// <summary>
	/// Persistent storage changes never produce notifications; a new empty set is returned on each
	/// call.
	/// </summary>
	public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
	{
		return new HashSet<OccurredNotifications>();
	}
}
