/*
 * Turns a graph change set into control electronics notifications for the project group stored by
 * SetProject. CheckGraphChanges runs six checks in a fixed sequence, all writing into one shared
 * result set. Each check either gathers created and removed group or device entries for the
 * project, or tests whether any matching connection, name or path change occurred. It then hands
 * its notification id and the affected project ids to AddNotifications. SetProject must run first,
 * because every check reads ProjectGroupId. Storage changes never produce notifications.
 */
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Project.Infrastructure.Adapter.Interfaces;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.PlugIn;
using Shared.CE.Infrastructure.Interfaces.Notifications;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Project.PlugIn.Types;

public sealed class ControlElectronicsChangeSetObserver(
) : ChangeSetObserver, IControlElectronicsChangeSetObserver
{
  /// <summary>
  /// Group id of the current project. It is null until SetProject is called, and then it is passed
  /// to every helper query and used as the only applicable project for the yes-or-no checks.
  /// </summary>
  private string ProjectGroupId { get; set; }

  public void SetProject(IProject project)
  {
    // The id is read once and kept, so CheckGraphChanges uses the value it had at this call.
    ProjectGroupId = project.GetProjectGroupId();
  }

  public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
  {
    // A fresh set is built per call, so results from an earlier change set never carry over, and
    // one call can report several notification kinds at once.
    var changeNotifications = new HashSet<OccurredNotifications>();

    HandleControlElectronicsGroupChanges(changeSet, changeNotifications);
    HandleControlUnitChanges(changeSet, changeNotifications);
    HandleControlUnitAssignmentChanges(changeSet, changeNotifications);
    HandleControlElectronicsGroupNameChanges(changeSet, changeNotifications);
    HandleControlUnitPathChanges(changeSet, changeNotifications);
    HandleControlUnitCombiAssignmentChanges(changeSet, changeNotifications);

    return changeNotifications;
  }

  private void HandleControlElectronicsGroupChanges(GraphChangeSet changeSet,
                                                    HashSet<OccurredNotifications> changeNotifications)
  {
    // Created and removed groups share one notification id, so the result does not tell creation
    // from removal. Both helper results are merged into one set before a single AddNotifications
    // call.
    var occurredNotification = new HashSet<int> { ControlElectronicsNotifications.ControlElectronicsGroupCreatedOrRemoved };

    var objectExistenceEntries = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

    objectExistenceEntries.UnionWith(
      GraphChangeSetHelper.GetCreatedGroupIdsWithProjectId(changeSet, ControlElectronicsGroupType.GetInstance(),
                                                           ProjectGroupId));

    objectExistenceEntries.UnionWith(
      GraphChangeSetHelper.GetRemovedGroupIdsWithProjectId(changeSet, ControlElectronicsGroupType.GetInstance(),
                                                           ProjectGroupId));

    AddNotifications(changeNotifications, objectExistenceEntries, occurredNotification);
  }

  private void HandleControlUnitChanges(GraphChangeSet changeSet,
                                        HashSet<OccurredNotifications> changeNotifications)
  {
    // Follows the same pattern as group changes but filters by the control unit device type id, so
    // devices of other types in the change set are ignored.
    var occurredNotification = new HashSet<int> { ControlElectronicsNotifications.ControlUnitCreatedOrRemoved };

    var objectExistenceEntries = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

    objectExistenceEntries.UnionWith(
      GraphChangeSetHelper.GetCreatedDeviceIdsWithProjectId(changeSet, ControlUnitDeviceType.SizerDeviceTypeId,
                                                            ProjectGroupId));

    objectExistenceEntries.UnionWith(
      GraphChangeSetHelper.GetRemovedDeviceIdsWithProjectId(changeSet, ControlUnitDeviceType.SizerDeviceTypeId,
                                                            ProjectGroupId));

    AddNotifications(changeNotifications, objectExistenceEntries, occurredNotification);
  }

  private void HandleControlUnitAssignmentChanges(GraphChangeSet changeSet,
                                                  HashSet<OccurredNotifications> changeNotifications)
  {
    // Every change in an assignment must notify because we don't know what changed.
    // Moving the axis means the former control unit changed.
    // Performance of control units depends on the number of assigned axes.
    if (changeSet.CreatedLogicalConnections.Any(IsControlUnitAssignment)
      || changeSet.RemovedLogicalConnections.Any(IsControlUnitAssignment)
      || changeSet.ChangedLogicalConnections.Select(x => x.LogicalConnection).Any(IsControlUnitAssignment))
    {
      // One created, removed or changed control unit connection is enough, and the notification is
      // added once for the whole project rather than once per connection.
      var occurredNotification = new HashSet<int> { ControlElectronicsNotifications.ControlUnitAssignmentChanged };
      var applicableProjects = new HashSet<string> { ProjectGroupId };

      AddNotifications(changeNotifications, applicableProjects, occurredNotification);
    }
  }

  private void HandleControlElectronicsGroupNameChanges(GraphChangeSet changeSet,
                                                        HashSet<OccurredNotifications> changeNotifications)
  {
    // Only the Name property is checked, and only on group changes whose type id string matches
    // the control electronics group type, so other property edits add nothing here.
    var changedProperties = new HashSet<string> { "Name" };
    var occurredNotification = new HashSet<int> { ControlElectronicsNotifications.ControlElectronicsGroupNameChanged };

    var hasAnyOfPropertiesChanged = GraphChangeSetHelper
                                      .HasAnyOfPropertiesChangedForGroupTypeIdProperty(changedProperties,
                                                                                       ControlElectronicsGroupType
                                                                                         .ControlElectronicsGroupTypeId
                                                                                         .ToString(),
                                                                                       changeSet.GroupChanges)
                                      .ToList();
    if (hasAnyOfPropertiesChanged.Any())
    {
      var applicableProjects = new HashSet<string> { ProjectGroupId };

      AddNotifications(changeNotifications, applicableProjects, occurredNotification);
    }
  }

  private void HandleControlUnitPathChanges(GraphChangeSet changeSet,
                                        HashSet<OccurredNotifications> changeNotifications)
  {
    // Fires when the helper reports any path change for devices of the control unit type. ToList
    // materialises the result, which is then only tested for at least one entry.
    var occurredNotification =
      new HashSet<int> { ControlElectronicsNotifications.ControlUnitProjectRepresentationPathChanged };
    
    var hasAnyOfPropertiesChanged = GraphChangeSetHelper
                                      .WereDevicePathChanged(changeSet, ControlUnitDeviceType.SizerDeviceTypeId.ToString())
                                      .ToList();
    if (hasAnyOfPropertiesChanged.Any())
    {
      var applicableProjects = new HashSet<string> { ProjectGroupId };

      AddNotifications(changeNotifications, applicableProjects, occurredNotification);
    }
  }

  private void HandleControlUnitCombiAssignmentChanges(GraphChangeSet changeSet,
                                                       HashSet<OccurredNotifications> changeNotifications)
  {
    // Every change in an assignment must notify because we don't know what changed.
    // Moving the axis means the former control unit changed.
    // Performance of control units depends on the number of assigned axes.
    if (changeSet.CreatedLogicalConnections.Any(IsCombiAssignmentRelated)
      || changeSet.RemovedLogicalConnections.Any(IsCombiAssignmentRelated)
      || changeSet.ChangedLogicalConnections.Select(x => x.LogicalConnection).Any(IsCombiAssignmentRelated))
    {
      // IsCombiAssignmentRelated accepts more connections than IsControlUnitAssignment, so a
      // single control unit assignment whose target has combi connections raises both this and the
      // assignment notification.
      var occurredNotification =
        new HashSet<int> { ControlElectronicsNotifications.ControlUnitCombiAssignmentChanged };
      var applicableProjects = new HashSet<string> { ProjectGroupId };

      AddNotifications(changeNotifications, applicableProjects, occurredNotification);
    }
  }

  /// <summary>
  /// True only when the source is a device of the control unit type and the connection type is an
  /// axis or line module connection. A non-device source makes the cast null, which makes the
  /// comparison false, so the method returns false.
  /// </summary>
  private static bool IsControlUnitAssignment(ILogicalConnection x)
  {
    var connectable = x.Source as IReadOnlyDevice;
    return connectable?.DeviceType.DeviceTypeId == ControlUnitDeviceType.SizerDeviceTypeId.ToString()
      && (x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection
        || x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitLineModuleConnection);
  }

  private static bool IsCombiAssignmentRelated(ILogicalConnection x)
  {
    // A direct line module combi connection counts whatever its source device is.
    if (x.ConnectionTypeId == LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
    {
      return true;
    }

    // Check if it is an axis connected to a line module.
    // The axis could be assigned to a control unit or not.
    // In both cases it is possibly member of a combi.
    return IsControlUnitAssignment(x)
      && new LogicalConnectionWrapper(x.Target, LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
        .HasConnections();
  }

  /// <summary>
  /// A new empty set is returned on every call, so storage changes never trigger control
  /// electronics notifications.
  /// </summary>
  public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
  {
    // Data is not storaged in storage attributes.
    return new HashSet<OccurredNotifications>();
  }
}
