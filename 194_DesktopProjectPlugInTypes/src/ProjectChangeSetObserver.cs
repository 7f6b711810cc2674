/*
 * Maps a graph change set, or a batch of persistent storage changes, to the set of project
 * notifications that apply to the current project. SetItemTypes and SetProject must run before
 * CheckGraphChanges, because the collectors read the stored axis and DC link group types, the
 * frequency converter device type id and the project group id without null checks.
 * CheckGraphChanges runs a fixed series of collectors over the same change set. Each collector
 * looks for one kind of change, and any hit adds its notification through the inherited
 * AddNotifications. Some notifications target the affected objects, others only the project group
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Project.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Interfaces.Notifications;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Project.PlugIn.Types;

public sealed class ProjectChangeSetObserver : ChangeSetObserver, IProjectChangeSetObserver, IChangeSetObserver
{
	/// <summary>
	/// A device property change on a motion controller counts only when its property name is in
	/// this set.
	/// </summary>
	private static readonly HashSet<string> _relevantMotionControllerDevicePropertyNames = new HashSet<string> { "MotionEnabled" };

	private Shared.Project.Infrastructure.Adapter.Interfaces.IProject? _project;
	/// <summary>
	/// Taken from the project in SetProject; it is the target for project-wide notifications and
	/// the project filter for the helper queries.
	/// </summary>
	private string? _projectGroupId;

	/// <summary>
	/// Holds just the current project group id, so project-wide notifications are raised against
	/// the whole project rather than against individual objects.
	/// </summary>
	private readonly HashSet<string> _affectedProject = new HashSet<string>();
	/// <summary>
	/// These three stay null or Guid.Empty until SetItemTypes is called.
	/// </summary>
	private ExtensibleGroupType? _axisExtensibleGroupType;
	private ExtensibleGroupType? _dcLinkExtensibleGroupType;
	private Guid _frequencyConverterDeviceTypeId;

	/// <summary>
	/// Call before CheckGraphChanges: the two group types are passed on with the null-forgiving
	/// operator, so nothing here guards against them being unset.
	/// </summary>
	public void SetItemTypes(ExtensibleGroupType axisExtensibleGroupType, ExtensibleGroupType dcLinkExtensibleGroupType, Guid frequencyConverterDeviceTypeId)
	{
		_axisExtensibleGroupType = axisExtensibleGroupType;
		_dcLinkExtensibleGroupType = dcLinkExtensibleGroupType;
		_frequencyConverterDeviceTypeId = frequencyConverterDeviceTypeId;
	}

	public void SetProject(Shared.Project.Infrastructure.Adapter.Interfaces.IProject? project)
	{
		_project = project;
		_projectGroupId = project?.GetProjectGroupId();

		// Clearing first keeps the set at exactly one entry, the id of the project set last.
		_affectedProject.Clear();
		_affectedProject.Add(_projectGroupId!);
	}

	/// <summary>
	/// A null change set makes every local collector return an empty result or false; the
	/// helper-based collectors receive the null unchanged.
	/// </summary>
	public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet? changeSet)
	{
		var notifications = new HashSet<OccurredNotifications>();

		// Only non-extensible groups are collected here; a creation and a removal both raise the
		// same project-wide notification.
		var (motionControlNwsCreated, motionControlNwsRemoved) = CollectCreatedOrRemovedGroups(changeSet);
		if (motionControlNwsCreated.Any() || motionControlNwsRemoved.Any())
		{
			AddNotifications(notifications, _affectedProject, ProjectNotifications.GroupCreatedOrRemoved);
		}

		// Unlike the project-wide cases, axis, network, DC link and frequency converter
		// notifications are added for the object entries the helper returned.
		var axesCreatedOrRemoved = CollectCreatedOrRemovedExtensibleGroups(changeSet, _axisExtensibleGroupType!);
		if (axesCreatedOrRemoved.Any())
		{
			AddNotifications(notifications, axesCreatedOrRemoved, ProjectNotifications.AxisCreatedOrRemoved);
		}

		var networksCreatedOrRemoved = CollectCreatedOrRemovedNetworks(changeSet);
		if (networksCreatedOrRemoved.Any())
		{
			AddNotifications(notifications, networksCreatedOrRemoved, ProjectNotifications.NetworkCreatedOrRemoved);
		}

		var dcLinksCreatedOrRemoved = CollectCreatedOrRemovedExtensibleGroups(changeSet, _dcLinkExtensibleGroupType!);
		if (dcLinksCreatedOrRemoved.Any())
		{
			AddNotifications(notifications, dcLinksCreatedOrRemoved, ProjectNotifications.DcLinkCreatedOrRemoved);
		}

		var frequencyConverterDevicesCreatedOrRemoved = CollectCreatedOrRemovedDevices(changeSet, _frequencyConverterDeviceTypeId);
		if (frequencyConverterDevicesCreatedOrRemoved.Any())
		{
			AddNotifications(notifications, frequencyConverterDevicesCreatedOrRemoved, ProjectNotifications.FrequencyConverterCreatedOrRemoved);
		}

		var motionControlNwsChanged = CollectChangedMotionControlNetworks(changeSet);
		if (motionControlNwsChanged.Any())
		{
			AddNotifications(notifications, _affectedProject, ProjectNotifications.MotionControlNetworkChanged);
		}

		var dcLinksWithChangedName = CollectDcLinksWithChangedName(changeSet);
		if (dcLinksWithChangedName.Any())
		{
			AddNotifications(notifications, _affectedProject, ProjectNotifications.DcLinkNameChanged);
		}

		// Covers devices of every type, so any device property change, creation or removal raises
		// AnyDeviceChanged.
		var (devicesWithLocalEngineeringChange, createdDevices, removedDevices) = CollectAllChangedDevices(changeSet);
		if (devicesWithLocalEngineeringChange.Any() || createdDevices.Any() || removedDevices.Any())
		{
			AddNotifications(notifications, _affectedProject, ProjectNotifications.AnyDeviceChanged);
		}

		var groupsWithSortingChanges = CollectGroupsWithSortingChanges(changeSet);
		if (groupsWithSortingChanges.Any())
		{
			AddNotifications(notifications, _affectedProject, ProjectNotifications.SortingChanged);
		}

		if (HasMotionControllerChanged(changeSet))
		{
			AddNotifications(notifications, _affectedProject, ProjectNotifications.MotionControllerChanged);
		}

		// The method name suggests a collection, but it returns a bool that is true when any
		// double motor module related change is present.
		if (CollectDoubleMotorModuleSelectionChanges(changeSet))
		{
			AddNotifications(notifications, _affectedProject, ProjectNotifications.DoubleMotorModuleSelectionChanged);
		}

		return notifications;
	}

	private (List<string>, List<string>) CollectCreatedOrRemovedGroups(GraphChangeSet? changeSet)
	{
		var motionControlNwsCreated = new List<string>();
		var motionControlNwsRemoved = new List<string>();

		if (changeSet is null)
		{
			return (motionControlNwsCreated, motionControlNwsRemoved);
		}

		// Removed entries wrap the group in a Group property, hence the different projection;
		// Distinct drops ids that appear in more than one entry.
		motionControlNwsCreated = changeSet.CreatedGroups.Where(x => x is not IReadOnlyExtensibleGroup).Select(x => x.Id).Distinct().ToList();
		motionControlNwsRemoved = changeSet.RemovedGroups.Where(x => x.Group is not IReadOnlyExtensibleGroup).Select(x => x.Group.Id).Distinct().ToList();

		return (motionControlNwsCreated, motionControlNwsRemoved);
	}

	private HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> CollectCreatedOrRemovedExtensibleGroups(GraphChangeSet? changeSet,
		ExtensibleGroupType relevantExtensibleGroupType)
	{
		var createdOrRemoved = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

		// Created and removed entries are merged into one set, because the caller does not
		// distinguish between the two.
		createdOrRemoved.UnionWith(GraphChangeSetHelper.GetCreatedGroupIdsWithProjectId(changeSet, relevantExtensibleGroupType, _projectGroupId!));
		createdOrRemoved.UnionWith(GraphChangeSetHelper.GetRemovedGroupIdsWithProjectId(changeSet, relevantExtensibleGroupType, _projectGroupId!));

		return createdOrRemoved;
	}

	private HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> CollectCreatedOrRemovedNetworks(GraphChangeSet? changeSet)
	{
		var createdOrRemoved = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

		createdOrRemoved.UnionWith(GraphChangeSetHelper.GetCreatedNetworkIdsWithProjectId(changeSet, _projectGroupId!));
		createdOrRemoved.UnionWith(GraphChangeSetHelper.GetRemovedNetworkIdsWithProjectId(changeSet, _projectGroupId!));

		return createdOrRemoved;
	}

	private HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> CollectCreatedOrRemovedDevices(GraphChangeSet? changeSet, Guid deviceTypeId)
	{
		var createdOrRemoved = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

		createdOrRemoved.UnionWith(GraphChangeSetHelper.GetCreatedDeviceIdsWithProjectId(changeSet, deviceTypeId, _projectGroupId!));
		createdOrRemoved.UnionWith(GraphChangeSetHelper.GetRemovedDeviceIdsWithProjectId(changeSet, deviceTypeId, _projectGroupId!));

		return createdOrRemoved;
	}

	private List<string> CollectChangedMotionControlNetworks(GraphChangeSet? changeSet)
	{
		var motionControlNwsChanged = new List<string>();
		if (changeSet is null)
		{
			return motionControlNwsChanged;
		}

		// Any change to a network whose type is MotionControlNetworkType counts, whatever property
		// changed.
		motionControlNwsChanged = changeSet.NetworkChanges.Where(x => x.Network.Type is MotionControlNetworkType).Select(x => x.Network.Id).Distinct()
			.ToList();

		return motionControlNwsChanged;
	}

	private List<string> CollectDcLinksWithChangedName(GraphChangeSet? changeSet)
	{
		var dcLinksWithChangedName = new List<string>();
		if (changeSet is null)
		{
			return dcLinksWithChangedName;
		}

		// The group must be an extensible group of the stored DC link type, compared with ==, and
		// the changed property must be exactly "Name".
		dcLinksWithChangedName = changeSet.GroupChanges.Where(x =>
				x.Group is IReadOnlyExtensibleGroup extensibleGroup && extensibleGroup.Type == _dcLinkExtensibleGroupType &&
				x.PropertyName == "Name")
			.Select(x => x.Group.Id).Distinct().ToList();

		return dcLinksWithChangedName;
	}

	private List<string> CollectGroupsWithSortingChanges(GraphChangeSet? changeSet)
	{
		var groupIdsWithSortingChanges = new List<string>();
		if (changeSet is null)
		{
			return groupIdsWithSortingChanges;
		}

		// Groups of any type count here, extensible or not, as long as the changed property is
		// "NavigationSorting".
		groupIdsWithSortingChanges = changeSet.GroupChanges.Where(x => x.PropertyName == "NavigationSorting").Select(x => x.Group.Id)
			.Distinct().ToList();

		return groupIdsWithSortingChanges;
	}

	private bool HasMotionControllerChanged(GraphChangeSet? changeSet)
	{
		if (changeSet is null)
		{
			return false;
		}

		// The query is deferred, so each Contains below enumerates the project's motion
		// controllers again. It is null when there is no project or no controller list, and then
		// nothing counts as a change.
		var motionControlIds = _project?.GetMotionControllers()?.Select(c => c.MotionControlID);
		if (motionControlIds is null)
		{
			return false;
		}

		// The four checks run in order and the first hit returns true. Articles are matched to a
		// controller through the device that holds them.
		if (changeSet.CreatedArticles.Any(x => motionControlIds.Contains(x.GetDevice()?.Id)))
		{
			return true;
		}

		if (changeSet.ArticleChanges.Any(x => motionControlIds.Contains(x.Article?.GetDevice()?.Id)))
		{
			return true;
		}

		// Device property changes are filtered by name, for example "MotionEnabled", whereas
		// created, changed or removed articles count regardless of property.
		if (changeSet.DeviceChanges.Any(x => motionControlIds.Contains(x.Element.Id) &&
											_relevantMotionControllerDevicePropertyNames.Contains(x.PropertyName)))
		{
			return true;
		}

		// A removed article is matched through its former container's device, since the article
		// itself is no longer attached.
		if (changeSet.RemovedArticles.Any(x => motionControlIds.Contains(x.ArticleContainer?.GetDevice()?.Id)))
		{
			return true;
		}

		return false;
	}

	private bool CollectDoubleMotorModuleSelectionChanges(GraphChangeSet? changeSet)
    {
        if (changeSet is null)
        {
            return false;
        }

        // These two queries stay lazy and are only evaluated by Any at the return, which stops at
        // the first match.
        var createdDoubleMotorModuleConnections = changeSet.CreatedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DoubleMotorModuleConnection);
        var removedDoubleMotorModuleConnections = changeSet.RemovedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DoubleMotorModuleConnection);

        // The device type id is a string, so the Guid is formatted with ToString() in its default
        // hyphenated form and compared with case-sensitive string equality.
        var motorModulesWithOrderIdBaseTypeChanged = changeSet.DeviceChanges
            .Where(x => x.Device.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString() && x.PropertyName == "OrdNmb_Basetype")
            .Select(x => x.Device.Id)
            .Distinct()
            .ToList();

        var createdMotorModules = changeSet.CreatedDevices
            .Where(x => x.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString())
            .Select(x => x.Id)
            .Distinct()
            .ToList();

        var removedMotorModules = changeSet.RemovedDevices
            .Where(x => x.Device.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString())
            .Select(x => x.Device.Id)
            .Distinct()
            .ToList();

        // The short-circuit order skips the later Any calls once one is true, but the three device
        // lists have already been built by ToList.
        return createdDoubleMotorModuleConnections.Any() ||
               removedDoubleMotorModuleConnections.Any() ||
               motorModulesWithOrderIdBaseTypeChanged.Any() ||
               createdMotorModules.Any() ||
               removedMotorModules.Any();
    }

    private (List<string>, List<string>, List<string>) CollectAllChangedDevices(GraphChangeSet? changeSet)
	{
		var devicesWithLocalEngineeringChange = new List<string>();
		var createdDevices = new List<string>();
		var removedDevices = new List<string>();

		if (changeSet is null)
		{
			return (devicesWithLocalEngineeringChange, createdDevices, removedDevices);
		}

		// Every device with any property change is included, whatever its type or property.
		devicesWithLocalEngineeringChange = changeSet.DeviceChanges.Select(x => x.Device.Id).Distinct().ToList();
		createdDevices = changeSet.CreatedDevices.Select(x => x.Id).Distinct().ToList();
		removedDevices = changeSet.RemovedDevices.Select(x => x.Device.Id).Distinct().ToList();

		return (devicesWithLocalEngineeringChange, createdDevices, removedDevices);
	}

	/// <summary>
	/// Independent of SetItemTypes; only the storage property "Axis_IsFilteredInOverview" is
	/// relevant, and any match raises one project-wide notification.
	/// </summary>
	public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
	{
		var notifications = new HashSet<OccurredNotifications>();
		var relevantProperties = new HashSet<string> { "Axis_IsFilteredInOverview" };
		if (StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantProperties).Count > 0)
		{
			AddNotifications(notifications, _affectedProject, ProjectNotifications.DriveOverviewFilterChanged);
		}

		return notifications;
	}
}
