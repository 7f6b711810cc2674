/*
 * Turns a graph change set, or a batch of persistent storage changes, into notifications, each
 * filed under the id of the group it concerns. CheckGraphChanges and CheckStorageChanges are the
 * two entry points. Each creates a fresh result set per call and runs a fixed list of private
 * handlers against it. Every handler filters the incoming changes for one kind of edit, maps each
 * hit to a group id (some also attach per-object Created or Deleted entries), and passes the ids
 * with numeric notification codes to the inherited AddNotifications. The handlers share no state
 * other than that result set and the cached DC-link group type id.
 */
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Base.GuidPool;
using Desktop.DCLink.Infrastructure.Adapter;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.Common.Infrastructure.Commons;
using System.Linq;
using Shared.Common.Infrastructure.PropertyNames.Cable;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.DCLink.PlugIn.Types.DcLink24V;
using System;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.DCLink.PlugIn.Types.CsmDevice;

namespace Desktop.DCLink.PlugIn.Types.Observer
{
  /// <summary>
  /// The AddNotifications overloads used throughout come from the ChangeSetObserver base. This
  /// class only decides which ids and which codes to pass to them.
  /// </summary>
  public class DcLinkChangeSetObserver : ChangeSetObserver, IDcLinkChangeSetObserver
  {
    /// <summary>
    /// The group type id is converted to a string once, because the group-property helper compares
    /// it as a string for every handler call.
    /// </summary>
    private readonly string _groupTypeId = Guids4Plugin.DcLinkGroupTypeId.ToString();


    /// <summary>
    /// Each handler adds to the same set independently, so a single change set can produce several
    /// notifications for one group. An example is a new DC-link axis connection, which yields code
    /// 80001 and, together with any power-group property change, code 80010. An empty change set
    /// gives an empty set.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
      // The set is local to this call, so results from earlier calls never leak into this one.
      HashSet<OccurredNotifications> notificationSummary = [];
      HandleDCLinkNameChanges(changeSet, notificationSummary);
      HandleDCLinkAssignmentChanges(changeSet, notificationSummary);
      HandlePowerGroupChanges(changeSet, notificationSummary);
      HandleDCLinkArrangementLimitsChanges(changeSet, notificationSummary);
      HandleDCLinkArrangementComponentsOrderChanges(changeSet, notificationSummary);
      HandleDCLinkPowerAxisSelectionChanges(changeSet, notificationSummary);
      HandleDcLinkAccessoriesChanges(changeSet, notificationSummary);
      HandleBrakingModuleCreatedOrRemovedChanges(changeSet, notificationSummary);
      HandleLineModuleCreatedOrRemovedChanges(changeSet, notificationSummary);
      HandleAdditionalPowersChanges(changeSet, notificationSummary);
      HandleShouldConsiderAdditionalPowersChanges(changeSet, notificationSummary);
      HandleShowPowerComponentsChanges(changeSet, notificationSummary);
      HandleCableForAssignedAxisChanges(changeSet, notificationSummary);
      HandlePathChanges(changeSet, notificationSummary);
      HandleMeanBrakingPowerEnabledChanges(changeSet, notificationSummary);
      Handle24VLogicalConnectionChanges(changeSet, notificationSummary);
      HandleCsmLifeCycleChanges(changeSet, notificationSummary);
      HandleCsmRenamingChanges(changeSet, notificationSummary);
      HandleCsmNetworkChanges(changeSet, notificationSummary);
      HandleNumberOfCapacitorModuleChanges(changeSet, notificationSummary);
      return notificationSummary;
    }

    /// <summary>
    /// Reports groups of the DC-link group type in which articles were created or removed inside a
    /// container of type "CapacitorModule". The type id is converted inline here instead of using
    /// the cached field, because this method is static.
    /// </summary>
    private static void HandleNumberOfCapacitorModuleChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var relevantNotifications = new HashSet<int> { 80039 };
      var groupIdsWithNumberOfCapacitorModuleChanges = GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderGroup(
          Guids4Plugin.DcLinkGroupTypeId.ToString(),
          "CapacitorModule",
          changeSet);
      AddNotifications(
        changeNotifications,
        groupIdsWithNumberOfCapacitorModuleChanges,
        relevantNotifications);
    }

    /// <summary>
    /// Only the group property literally named "Name" is watched, and only on groups of the DC-link
    /// group type.
    /// </summary>
    private void HandleDCLinkNameChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var propertyNames = new HashSet<string> { "Name" };
      var relevantNotifications = new HashSet<int> { 80000 };
      var groupIdsWithConfigurationNameChanges = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupTypeIdProperty(propertyNames, _groupTypeId, changeSet.GroupChanges);
      AddNotifications(changeNotifications, groupIdsWithConfigurationNameChanges, relevantNotifications);
    }

    /// <summary>
    /// Assignments are DcLinkAxisConnection logical connections. The source id is the group that
    /// gets the notification. The target id is recorded as Created or Deleted, so the receiver
    /// learns which connected object came or went.
    /// </summary>
    private void HandleDCLinkAssignmentChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var relevantNotifications = new HashSet<int> { 80001 };

      // Each created connection becomes its own tuple holding a single-entry set. Two connections
      // from one source stay as two separate tuples.
      var newUnitAssignments = changeSet.CreatedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkAxisConnection)
        .Select(x => new Tuple<string, HashSet<ObjectExistenceEntry>>(x.Source.Id, new HashSet<ObjectExistenceEntry> { new(x.Target.Id, ObjectChangeType.Created) }));

      var removedUnitAssignments = changeSet.RemovedLogicalConnections.Where(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkAxisConnection)
        .Select(x => new Tuple<string, HashSet<ObjectExistenceEntry>>(x.Source.Id, new HashSet<ObjectExistenceEntry> { new(x.Target.Id, ObjectChangeType.Deleted) }));

      // Tuple equality compares its items, but a HashSet item compares by reference. Because every
      // tuple owns a fresh set, Union and ToHashSet drop nothing here: one created plus one
      // removed connection from the same group give two entries.
      var unitAssignmentChanges = newUnitAssignments.Union(removedUnitAssignments).ToHashSet();

      AddNotifications(changeNotifications, unitAssignmentChanges, relevantNotifications);
    }

    /// <summary>
    /// A power-group change is detected in two places: an "AxisAssignmentPowerGroupId" property
    /// change on any logical connection, which is attributed to the connection's source, or a
    /// "DcLinkPowerGroups" property change on the DC-link group itself.
    /// </summary>
    private void HandlePowerGroupChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var propertyNames4LogicalConnections = new HashSet<string> { "AxisAssignmentPowerGroupId" };
      var groupIdsWithDcLinkPowerGroupChanges = changeSet.ChangedLogicalConnections
        .Where(llc => propertyNames4LogicalConnections.Contains(llc.PropertyName)).Select(x => x.LogicalConnection.Source.Id);

      var propertyNames4DcLinkGroup = new HashSet<string> { "DcLinkPowerGroups" };
      // All three codes are raised together for every affected group.
      var dcLinkIdsWithPowerGroupChanged = new HashSet<int> {
        80025,
        80010,
        80030
      };
      var groupIdsWithDcLinkGroupChanges = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupTypeIdProperty(propertyNames4DcLinkGroup, _groupTypeId, changeSet.GroupChanges);

      // String Union removes duplicates. A group that changed both through a connection and
      // through its own property is therefore notified once.
      var allRelevantIds = groupIdsWithDcLinkPowerGroupChanges.Union(groupIdsWithDcLinkGroupChanges);

      // The lazily built union is materialised into a collection before it is handed over.
      AddNotifications(changeNotifications, [.. allRelevantIds], dcLinkIdsWithPowerGroupChanged);
    }

    /// <summary>
    /// A change to any one of the three maximum-dimension properties is enough to flag the group.
    /// </summary>
    private void HandleDCLinkArrangementLimitsChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var propertyNames = new HashSet<string> { "DCLinkArrangementMaxWidth", "DCLinkArrangementMaxHeight", "DCLinkArrangementMaxDepth" };
      var relevantNotifications = new HashSet<int> { 80015 };
      var groupIdsWithArrangementLimitChanges = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupTypeIdProperty(propertyNames, _groupTypeId, changeSet.GroupChanges);

      AddNotifications(changeNotifications, groupIdsWithArrangementLimitChanges, relevantNotifications);
    }

    /// <summary>
    /// Gathers four kinds of arrangement edits into one code, 80016. They are a clearance change on
    /// the group, a row, column or connected-device change on a logical connection, a row or column
    /// change on a primary parallel line-module container, and a row or column change on a device
    /// of the CSM device type.
    /// </summary>
    private void HandleDCLinkArrangementComponentsOrderChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var propertyNames4DCLinkGroup = new HashSet<string> { "DcLinkClearances" };
      // The logical-connection list carries one extra property that the container list does not,
      // namely the connected device id.
      var propertyNames4LogicalConnection = new HashSet<string> { "DcLinkArrangementRow", "DcLinkArrangementColumn", "DcLinkArrangementConnectedDeviceId" };
      var propertyNames4LineModuleContainer = new HashSet<string> { "DcLinkArrangementRow", "DcLinkArrangementColumn" };
      var relevantNotifications = new HashSet<int> { 80016 };

      var groupIdsWithArrangementChanges =
        GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupTypeIdProperty(propertyNames4DCLinkGroup, _groupTypeId, changeSet.GroupChanges);
      var groupIdsWithArrangementPropertiesChanges =
        changeSet.ChangedLogicalConnections
        .Where(llc => propertyNames4LogicalConnection.Contains(llc.PropertyName))
        .Select(x => x.LogicalConnection.Source.Id);

      // Only containers that ParallelLineModuleArticleHelper marks as primary count. Properties
      // are matched by prefix, so any property name that begins with "DcLinkArrangementRow" or
      // "DcLinkArrangementColumn" qualifies. The id is null when the container has no group.
      var groupIdsWithLineModuleParallelChanges =
        changeSet.ArticleContainerChanges
        .Where(x => ParallelLineModuleArticleHelper.IsPrimaryContainer(x.ArticleContainer.ContainerType))
        .Where(x => propertyNames4LineModuleContainer.Any(name => x.PropertyName.StartsWith(name)))
        .Select(x => x.ArticleContainer?.GetGroup()?.Id);

      // This relies on the helper to match the device type id, given as a string, and the two
      // property names against the device changes.
      var groupIdsWithAddedOrRemovedConverterDevices = GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
        Guids4Plugin.CsmDeviceTypeId.ToString(),
        new HashSet<string>() { "DcLinkArrangementRow", "DcLinkArrangementColumn" },
        changeSet.DeviceChanges);

      var allRelevantIds = groupIdsWithArrangementChanges.Union(groupIdsWithArrangementPropertiesChanges)
        .Union(groupIdsWithLineModuleParallelChanges)
        .Union(groupIdsWithAddedOrRemovedConverterDevices);

      // The guard skips AddNotifications altogether when none of the four sources produced an id.
      if (allRelevantIds.Any())
      {
        var allUniqueRelevantIds = allRelevantIds.Distinct();
        AddNotifications(changeNotifications, [.. allUniqueRelevantIds], relevantNotifications);
      }
    }

    /// <summary>
    /// Power-value selections (continuous or maximum) are reported under 80011, but only when the
    /// same change set neither creates nor removes a DcLinkAxisConnection. Those axis connections
    /// are the ones HandleDCLinkAssignmentChanges reports under 80001.
    /// </summary>
    private void HandleDCLinkPowerAxisSelectionChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var relevantNotifications = new HashSet<int> { 80011 };

      var newPowerAxisSelectionsForDevices = changeSet.CreatedLogicalConnections.Where(x =>
                                                x.ConnectionTypeId == LogicalConnectionGuids.DcLinkAxisConnection)
                                              .Select(x => ((x.Source.Id, x.ConnectionTypeId)));

      var removedPowerAxisSelectionsForDevices = changeSet.RemovedLogicalConnections.Where(x =>
                                                  x.ConnectionTypeId == LogicalConnectionGuids.DcLinkAxisConnection)
                                                .Select(x => ((x.Source.Id, x.ConnectionTypeId)));

      // Any axis assignment edit suppresses this code for the whole change set, not just for the
      // affected group.
      if (newPowerAxisSelectionsForDevices.Any() || removedPowerAxisSelectionsForDevices.Any())
      {
        return;
      }

      // Value tuples pair the source id with the connection type, and they compare by value. A
      // continuous-power selection created and another removed from the same source therefore
      // collapse into one (id, type) tuple after the Union below.
      var newPowerValueSelection = changeSet.CreatedLogicalConnections.Where(x =>
                                            x.ConnectionTypeId == LogicalConnectionGuids.DcLinkContPowerSelection ||
                                            x.ConnectionTypeId == LogicalConnectionGuids.DcLinkMaxPowerSelection)
                                          .Select(x => ((x.Source.Id, x.ConnectionTypeId)));

      var removedPowerValueSelection = changeSet.RemovedLogicalConnections.Where(x =>
                                          x.ConnectionTypeId == LogicalConnectionGuids.DcLinkContPowerSelection ||
                                          x.ConnectionTypeId == LogicalConnectionGuids.DcLinkMaxPowerSelection)
                                        .Select(x => ((x.Source.Id, x.ConnectionTypeId)));

      // ToArray evaluates the query once, so Any and the projection below do not filter the
      // logical connections twice.
      var changedPowerValueSelections = newPowerValueSelection.Union(removedPowerValueSelection).ToArray();
      if (changedPowerValueSelections.Any())
      {
        // A source that changed both its continuous and its maximum selection appears twice in the
        // tuples and once after Distinct.
        var ids = changedPowerValueSelections.Select(x => x.Item1).Distinct();
        AddNotifications(changeNotifications, [.. ids], relevantNotifications);
      }
    }

    /// <summary>
    /// Creation or removal of a "DcLinkArrangement" or "DCLinkBridgesPack" container flags the
    /// group that owns it, with code 80017.
    /// </summary>
    private void HandleDcLinkAccessoriesChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      IEnumerable<string> relevantContainerTypes = [
        "DcLinkArrangement",
        "DCLinkBridgesPack"];
      var relevantNotifications = new HashSet<int> { 80017 };

      // Created containers are asked for their group directly. A container without a group yields
      // a null id.
      var groupIdsUnderWhichDcLinkAccessoriesAreCreated = changeSet.CreatedArticleContainers
                    .Where(articleContainerChange => relevantContainerTypes.Contains(articleContainerChange.ContainerType))
                    .Select(articleContainerChange => articleContainerChange?.GetGroup()?.Id);

      // Removed containers no longer report a group of their own, so the group recorded in the
      // removal entry is used instead.
      var groupIdsUnderWhichDcLinkAccessoriesAreRemoved = changeSet.RemovedArticleContainers
              .Where(articleContainerChange => relevantContainerTypes.Contains(articleContainerChange.ArticleContainer.ContainerType))
              .Select(articleContainerChange => articleContainerChange.ExtensibleGroup.Id);

      // The HashSet merges repeated group ids from both directions. A group that gained one
      // accessory and lost another is notified once.
      var dcLinkChangesBecauseOfAccessoryChanges = new HashSet<string>();
      dcLinkChangesBecauseOfAccessoryChanges.UnionWith(groupIdsUnderWhichDcLinkAccessoriesAreCreated);
      dcLinkChangesBecauseOfAccessoryChanges.UnionWith(groupIdsUnderWhichDcLinkAccessoriesAreRemoved);

      AddNotifications(changeNotifications, dcLinkChangesBecauseOfAccessoryChanges, relevantNotifications);
    }

    /// <summary>
    /// Creation or removal of "BrakingModule" containers is reported per group, with the container
    /// id tagged Created or Deleted under code 80021.
    /// </summary>
    private void HandleBrakingModuleCreatedOrRemovedChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      const string relevantContainerType = "BrakingModule";
      var relevantNotifications = new HashSet<int> { 80021 };

      HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> changedBrakingResistors = [];
      // Created containers without a resolvable group id are dropped before the tuple is built.
      // This keeps the later non-conditional GetGroup().Id dereference on entries that passed the
      // filter.
      var createdBrakingResistors = changeSet.CreatedArticleContainers
                    .Where(articleContainerChange => articleContainerChange.ContainerType == relevantContainerType)
                    .Where(articleContainerChange => articleContainerChange?.GetGroup()?.Id != null)
                    .Select(articleContainerChange => new Tuple<string, HashSet<ObjectExistenceEntry>>(

                      articleContainerChange.GetGroup().Id,
                      new HashSet<ObjectExistenceEntry> { new(articleContainerChange.Id, ObjectChangeType.Created) }));

      // For removals the group comes from the removal record's ExtensibleGroup, and the id from
      // the removed container itself.
      var removedBrakingResistors = changeSet.RemovedArticleContainers
              .Where(articleContainerRemoval => articleContainerRemoval.ArticleContainer.ContainerType == relevantContainerType)
              .Select(articleContainerRemoval => new Tuple<string, HashSet<ObjectExistenceEntry>>(
                      articleContainerRemoval.ExtensibleGroup.Id,
                      new HashSet<ObjectExistenceEntry> { new(articleContainerRemoval.ArticleContainer.Id, ObjectChangeType.Deleted) }));

      // As with the other tuple sets, every tuple has its own entry set, so nothing is merged.
      // Each created or removed module stays a separate item.
      changedBrakingResistors.UnionWith(createdBrakingResistors);
      changedBrakingResistors.UnionWith(removedBrakingResistors);

      AddNotifications(changeNotifications, changedBrakingResistors, relevantNotifications);
    }

    /// <summary>
    /// The helper supplies one tuple per group, carrying created or deleted device ids, for devices
    /// of the line-module device type. Both directions go under code 80022.
    /// </summary>
    private void HandleLineModuleCreatedOrRemovedChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var relevantNotifications = new HashSet<int> { 80022 };

      HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> changedLineModules = [];

      changedLineModules.UnionWith(
        GraphChangeSetHelper.GetGroupIdsWithCreatedDeviceIds(
          changeSet,
          LineModuleDeviceType.SizerDeviceTypeId));

      changedLineModules.UnionWith(
        GraphChangeSetHelper.GetGroupIdsWithRemovedDeviceIds(
          changeSet,
          LineModuleDeviceType.SizerDeviceTypeId));

      AddNotifications(changeNotifications, changedLineModules, relevantNotifications);
    }

    /// <summary>
    /// A change to the "DcLinkAdditionalPowers" group property raises code 80026.
    /// </summary>
    private void HandleAdditionalPowersChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var propertyNames = new HashSet<string> { "DcLinkAdditionalPowers" };
      var relevantNotifications = new HashSet<int> { 80026 };
      var groupIdsWithAdditionalPowerChanges = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupTypeIdProperty(propertyNames, _groupTypeId, changeSet.GroupChanges);

      AddNotifications(changeNotifications, groupIdsWithAdditionalPowerChanges, relevantNotifications);
    }

    /// <summary>
    /// Toggling "DcLinkShouldConsiderAdditionalPowers" is tracked separately from the powers
    /// themselves and raises code 80027.
    /// </summary>
    private void HandleShouldConsiderAdditionalPowersChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var propertyNames = new HashSet<string> { "DcLinkShouldConsiderAdditionalPowers" };
      var relevantNotifications = new HashSet<int> { 80027 };
      var groupIdsWithShouldConsiderAdditionalPowerChanges = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupTypeIdProperty(propertyNames, _groupTypeId, changeSet.GroupChanges);

      AddNotifications(changeNotifications, groupIdsWithShouldConsiderAdditionalPowerChanges, relevantNotifications);
    }

    /// <summary>
    /// A change to the "DcLinkShowPowerComponents" group property raises code 80029.
    /// </summary>
    private void HandleShowPowerComponentsChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var propertyNames = new HashSet<string> { "DcLinkShowPowerComponents" };
      var relevantNotifications = new HashSet<int> { 80029 };
      var groupIdsWithShowPowerComponentsChanges = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupTypeIdProperty(propertyNames, _groupTypeId, changeSet.GroupChanges);

      AddNotifications(changeNotifications, groupIdsWithShowPowerComponentsChanges, relevantNotifications);
    }

    /// <summary>
    /// Any cable-related edit inside a "PowerConnection" container is reported to the group at the
    /// source end of its owner's DcLinkAxisConnection. The notification therefore lands on that
    /// source group, not on the group holding the cable.
    /// </summary>
    protected void HandleCableForAssignedAxisChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var relevantNotifications = new HashSet<int> { 80028 };
      var relevantContainerTypes = new List<string>() { "PowerConnection" };
      var allCreatedArticles = new HashSet<string>();

      // Collects owner groups from five sources: created containers, removed containers, changed
      // articles, created articles and removed articles, each limited to PowerConnection
      // containers. UnionBy keys on the accessor Id and keeps the first group seen per key. A
      // group that is not an IReadOnlyAccessor keys as null, so all such groups collapse into one
      // element.
      var groupsIdsUnderWhichCablesAreCreated =
        new List<IReadOnlyExtensibleGroup>()
        .UnionBy(changeSet.CreatedArticleContainers
                .Where(x => relevantContainerTypes.Contains(x.ContainerType))
                .Select(x => x.GetGroup()),
                x => (x as IReadOnlyAccessor)?.Id)
        .UnionBy(changeSet.RemovedArticleContainers
                .Where(x => relevantContainerTypes.Contains(x.ArticleContainer.ContainerType))
                .Select(x => x.ExtensibleGroup),
                x => (x as IReadOnlyAccessor)?.Id)
        .UnionBy(changeSet.ArticleChanges
                .Where(x => relevantContainerTypes.Contains(x?.Article?.GetParentContainer()?.ContainerType))
                .Select(x => x?.Article?.GetParentContainer()?.GetGroup()),
                x => (x as IReadOnlyAccessor)?.Id)
        .UnionBy(changeSet.CreatedArticles
                .Where(x => relevantContainerTypes.Contains(x.GetParentContainer()?.ContainerType))
                .Select(x => x.GetParentContainer()?.GetGroup()),
                x => (x as IReadOnlyAccessor)?.Id)
        .UnionBy(changeSet.RemovedArticles
                .Where(x => relevantContainerTypes.Contains(x.ArticleContainer?.ContainerType))
                .Select(x => x.ArticleContainer?.GetGroup()),
                x => (x as IReadOnlyAccessor)?.Id);

      // Container property changes count when their name starts with any cable article property
      // name, so suffixed variants of those names match too.
      var relevantPropertyNames = CableGraphPropertyNames.GetCableArticlePropertyNames();

      // After the union, null groups, groups deleted in this same change set, and groups without a
      // DcLinkAxisConnection are discarded. For a group with several such connections, only the
      // first one's source id is used.
      var groupsIdsUnderWhichRelevantArticlesAreChanged =
        groupsIdsUnderWhichCablesAreCreated.UnionBy(changeSet.ArticleContainerChanges
            .Where(x => relevantContainerTypes.Contains(x.ArticleContainer?.ContainerType))
            .Where(x =>
                relevantPropertyNames.Any(name => x.PropertyName.StartsWith(name))
            )
            .Select(x => x.ArticleContainer?.GetGroup()),
            x => (x as IReadOnlyAccessor)?.Id)
            .Where(x => x != null)
            .Where(x => !changeSet.RemovedGroups.Select(g => g.Group.Id).Contains(x.Id))
            .Where(x => x.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection)?.Any() ?? false)
            .Select(x => x.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).First().Source.Id);

      // The resulting source ids may repeat across groups. The HashSet keeps each only once.
      allCreatedArticles.UnionWith(groupsIdsUnderWhichRelevantArticlesAreChanged);

      AddNotifications(changeNotifications, allCreatedArticles, relevantNotifications);
    }

    /// <summary>
    /// Path changes are looked up only for groups of the DC-link group type. An empty result skips
    /// the call to AddNotifications.
    /// </summary>
    private void HandlePathChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var groupPathChanges = GraphChangeSetHelper.WereGroupPathChanged(changeSet, _groupTypeId);

      if (groupPathChanges.Count > 0)
      {
        var relevantNotifications = new HashSet<int> { 80031 };

        AddNotifications(changeNotifications, groupPathChanges, relevantNotifications);
      }
    }

    /// <summary>
    /// A change to the "MeanBrakingPowerEnabled" group property raises code 80032.
    /// </summary>
    private void HandleMeanBrakingPowerEnabledChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var propertyNames = new HashSet<string> { "MeanBrakingPowerEnabled" };
      var relevantNotifications = new HashSet<int> { 80032 };
      var groupIdsWithMeanBrakingPowerEnabledChanges = GraphChangeSetHelper.HasAnyOfPropertiesChangedForGroupTypeIdProperty(propertyNames, _groupTypeId, changeSet.GroupChanges);

      AddNotifications(changeNotifications, groupIdsWithMeanBrakingPowerEnabledChanges, relevantNotifications);
    }

    /// <summary>
    /// Collects every group affected by a 24 V change and reports it under the single code 80035,
    /// using the AddNotifications overload that takes one int. Three sources feed in: deleted CSM
    /// groups, TerminalAdapterPosition edits on CSM devices, and created, removed or changed
    /// DcLink24VTerminalAdapters connections.
    /// </summary>
    private void Handle24VLogicalConnectionChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {

      // A deleted CSM group no longer has a live parent, so the parent recorded in the removal
      // entry is used. Removals without a parent are dropped.
      var affectedDcLinksDueCSMGroupDeletion = changeSet.RemovedGroups
          .Where(x => x.Group.IsCsmGroup())
          .Select(x => x.ParentGroup?.Id)
          .Where(x => x != null);

      // Position edits on CSM devices that are also removed in this same change set are left out.
      // Kept edits resolve to the parent of the device's group.
      var affected24VDcLinksCausedByInternalCSMChanges = changeSet.DeviceChanges
          .Where(x => x.Device.IsCsm())
          .Where(x => x.PropertyName == "TerminalAdapterPosition")
          .Where(x => changeSet.RemovedDevices.All(removedDevice => removedDevice.Device.Id != x.Device.Id))
          .Select(x => x.Device.GetGroup().GetParent().Id);

      // Collecting everything in one HashSet means a group reached through several of the sources
      // is reported once.
      var affected24VDcLinks = new HashSet<string>();

      // Only connection sources that are article containers are considered.
      // GetDcLinkFromConsumerGroup receives two resolvers that locate a group from such a
      // container, each covering both a live container and a container removed in this change set.
      affected24VDcLinks.UnionWith(
          changeSet.CreatedLogicalConnections
          .Union(changeSet.RemovedLogicalConnections)
          .Union(changeSet.ChangedLogicalConnections.Select(x => x.LogicalConnection))
          .Where(connection => connection.ConnectionTypeId == LogicalConnectionGuids.DcLink24VTerminalAdapters)
          .Select(connection => connection.Source)
          .OfType<IReadOnlyArticleContainer>()
          .Select(x => x.GetDcLinkFromConsumerGroup(

              container =>
              {
                // If the container still has a device with a group, that group is used. Otherwise
                // the container is expected to appear in RemovedArticleContainers, and the group
                // of the device recorded there is used.
                var dcLink = container
                      .GetDevice()
                      ?.GetGroup()
                      ?? changeSet.RemovedArticleContainers
                        .Where(containerRemoval => containerRemoval.ArticleContainer.Id == container.Id)
                        .Select(removedContainer => removedContainer.Device)
                        .First()
                        .GetGroup();

                return dcLink;
              },

              container =>
              {
                // The parent of the device's group is the first choice. When the container or
                // device is gone, the code falls back to the removal records as shown below.
                var dcLink = container
                      .GetDevice()
                      ?.GetGroup()
                      ?.GetParent();
                if (dcLink != null)
                {
                  return dcLink;
                }

                // A removed container's device is found in the container removal list, and that
                // device's own removal entry then supplies the group it belonged to.
                var device = changeSet.RemovedArticleContainers
                        .Where(a => a.ArticleContainer.Id == container.Id)
                        .Select(d => d.Device)
                        .First();

                // FirstOrDefault lets a device missing from RemovedDevices yield null. The outer
                // null filter then drops it.
                return changeSet.RemovedDevices
                        .Where(g => g.Device.Id == device.Id)
                        .Select(s => s.Group)
                        .FirstOrDefault()
                        ?.GetParent();
              }
              ))
          .Where(dcLink => dcLink != null)
          .Select(x => x.Id));

      // The ids from CSM group deletions and CSM position edits join the connection-derived ids.
      // Duplicates collapse.
      affected24VDcLinks.UnionWith(affectedDcLinksDueCSMGroupDeletion);
      affected24VDcLinks.UnionWith(affected24VDcLinksCausedByInternalCSMChanges);
      AddNotifications(changeNotifications, affected24VDcLinks, 80035);
    }

    /// <summary>
    /// Each group whose CSM device was renamed is reported once under code 80037, without
    /// per-device entries.
    /// </summary>
    private static void HandleCsmRenamingChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var csmNameOfCsmDeviceWasChanged = new HashSet<int>() { 80037 };
      var changedCsmDevices = new HashSet<string>();
      changedCsmDevices.UnionWith(GetDcLinkIdsWithRenamedCsmIds(changeSet));

      AddNotifications(changeNotifications, changedCsmDevices, csmNameOfCsmDeviceWasChanged);
    }

    private static void HandleCsmLifeCycleChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var csmLifeCycleNotifications = new HashSet<int> { 80036 };
      var changedCsmDevices = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();
      changedCsmDevices.UnionWith(GetDcLinkIdsWithCreatedCsmIds(changeSet));
      changedCsmDevices.UnionWith(GetDcLinkIdsWithRemovedCsmIds(changeSet));
      AddNotifications(changeNotifications, changedCsmDevices, csmLifeCycleNotifications);
    }

    /// <summary>
    /// Matches device changes whose property name starts with "Name" on devices of
    /// CsmDeviceType.SizerDeviceTypeId. It returns the id of the parent of each device's group,
    /// which can be null when the device has no group or parent.
    /// </summary>
    private static HashSet<string> GetDcLinkIdsWithRenamedCsmIds(GraphChangeSet changes)
    {
      var changedGroupIds = new HashSet<string>();

      var sizerDeviceType = CsmDeviceType.SizerDeviceTypeId.ToString();

      // Several renamed CSM devices under the same parent collapse to one id.
      changedGroupIds.UnionWith(
          changes.DeviceChanges.Where(entry => entry?.Device.DeviceType.DeviceTypeId == sizerDeviceType)
          .Where(entry => entry.PropertyName.StartsWith("Name"))
          .Select(entry => entry?.Device.GetGroup()?.GetParent()?.Id)
          .ToHashSet());

      return changedGroupIds;
    }

    /// <summary>
    /// For each created CSM device, pairs the parent group id of the device's group with the device
    /// id marked Created.
    /// </summary>
    private static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> GetDcLinkIdsWithCreatedCsmIds(GraphChangeSet changes)
    {
      var changedGroupIds = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

      var sizerDeviceType = CsmDeviceType.SizerDeviceTypeId.ToString();
      // Each device yields its own tuple with its own entry set. Two new CSM devices under one
      // parent therefore stay two tuples.
      changedGroupIds.UnionWith(
          changes.CreatedDevices.Where(device => device?.DeviceType.DeviceTypeId == sizerDeviceType)
          .Select(device => new Tuple<string, HashSet<ObjectExistenceEntry>>(
              device?.GetGroup()?.GetParent()?.Id,
              new HashSet<ObjectExistenceEntry>() { new(device?.Id, ObjectChangeType.Created) }))
          .ToHashSet());

      return changedGroupIds;
    }

    /// <summary>
    /// Removed devices are no longer attached, so the parent is taken from the group stored in the
    /// removal record. A missing device id is replaced by string.Empty.
    /// </summary>
    private static HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> GetDcLinkIdsWithRemovedCsmIds(GraphChangeSet changes)
    {
      var changedGroupIds = new HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>>();

      var sizerDeviceType = CsmDeviceType.SizerDeviceTypeId.ToString();
      // The device type is matched against CsmDeviceType.SizerDeviceTypeId, the same type id the
      // create and rename paths use.
      changedGroupIds.UnionWith(
          changes.RemovedDevices.Where(deviceRemoval => deviceRemoval?.Device?.DeviceType.DeviceTypeId == sizerDeviceType)
          .Select(deviceRemoval => new Tuple<string, HashSet<ObjectExistenceEntry>>(
              deviceRemoval?.Group?.GetParent()?.Id,
              new HashSet<ObjectExistenceEntry>() { new(deviceRemoval?.Device?.Id ?? string.Empty, ObjectChangeType.Deleted) }))
          .ToHashSet());

      return changedGroupIds;
    }

    /// <summary>
    /// Each newly created 24 V DC network flags the parent group of every CSM device connected to
    /// it, under code 80038. Here the device type is matched against Guids4Plugin.CsmDeviceTypeId.
    /// </summary>
    private static void HandleCsmNetworkChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
      var csmNetworkNotifications = new HashSet<int> { 80038 };
      // SelectMany flattens all connected articles across networks. ToHashSet then merges parent
      // ids that are reached through several articles or networks.
      var csmNetworkAffectedConnectedDcLinkIds = changeSet.CreatedNetworks
        .Where(network => network.Type == NetworkType.Dc24Volt)
        .SelectMany(network => network.GetConnectedArticles())
        .Select(article => article.GetDevice())
        .Where(device => device.DeviceType.DeviceTypeId == Guids4Plugin.CsmDeviceTypeId.ToString())
        .Select(device => device.GetGroup().GetParent().Id)
        .ToHashSet();
      AddNotifications(changeNotifications, csmNetworkAffectedConnectedDcLinkIds, csmNetworkNotifications);
    }

    /// <summary>
    /// Storage changes follow one fixed pattern. Each handler names one storage key, asks
    /// StorageChangeHelper which ids changed under it, and raises exactly one notification code for
    /// those ids.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
      // A fresh set per call, as in CheckGraphChanges. The 18 handlers below only add to it.
      HashSet<OccurredNotifications> notificationSummary = [];
      HandleDCLinkValidationStateChanges(changes, notificationSummary);
      HandleDCLinkValidationResultChanges(changes, notificationSummary);
      HandlePowerDataValidationStateChanges(changes, notificationSummary);
      HandlePowerDataValidationResultChanges(changes, notificationSummary);
      HandleTotalCapacitanceCalculationStateChanges(changes, notificationSummary);
      HandleCalculatedTotalCapacitanceValuesChanges(changes, notificationSummary);
      HandleDCLinkArrangementValidationStateChanges(changes, notificationSummary);
      HandleDCLinkArrangementValidationResultChanges(changes, notificationSummary);
      HandleDCLinkArrangementChanges(changes, notificationSummary);
      HandleDcLinkPowerSuitabilityValidationStateChanges(changes, notificationSummary);
      HandleDcLinkPowerSuitabilityValidationResultChanges(changes, notificationSummary);
      HandleBrakingResistorValidationResultChanges(changes, notificationSummary);
      HandleBrakingResistorValidationStateChanges(changes, notificationSummary);
      HandleValidateDcLink24VGroupsStateChanged(changes, notificationSummary);
      HandleValidateDcLink24VGroupsResultChanged(changes, notificationSummary);
      HandleDcLinkCapacitanceValidationStateChanges(changes, notificationSummary);
      HandleDcLinkCapacitanceValidationResultChanges(changes, notificationSummary);
      HandleDcLinkCapacitanceValidationChanges(changes, notificationSummary);

      return notificationSummary;
    }

    /// <summary>
    /// A change stored under "DCLinkValidationState" raises code 80002 for each id the helper
    /// reports.
    /// </summary>
    private void HandleDCLinkValidationStateChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DCLinkValidationState" };
      var relevantNotifications = new HashSet<int> { 80002 };

      var changedDCLinkNames = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDCLinkNames, relevantNotifications);
    }

    /// <summary>
    /// A change stored under "DCLinkValidationResult" raises code 80003. This is separate from the
    /// state code above.
    /// </summary>
    private void HandleDCLinkValidationResultChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DCLinkValidationResult" };
      var relevantNotifications = new HashSet<int> { 80003 };

      var changedDCLinkNames = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDCLinkNames, relevantNotifications);
    }

    /// <summary>
    /// The power-data validation state key maps to code 80004.
    /// </summary>
    private void HandlePowerDataValidationStateChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "CalculatePowerDataValidationState" };
      var relevantNotifications = new HashSet<int> { 80004 };

      var changedDCLinkNames = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);

      AddNotifications(notifications, changedDCLinkNames, relevantNotifications);
    }

    /// <summary>
    /// The power-data validation result key maps to code 80005.
    /// </summary>
    private void HandlePowerDataValidationResultChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "CalculatePowerDataValidationResult" };
      var relevantNotifications = new HashSet<int> { 80005 };

      var changedDCLinkNames = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);

      AddNotifications(notifications, changedDCLinkNames, relevantNotifications);
    }

    /// <summary>
    /// The total-capacitance validation state key maps to code 80008.
    /// </summary>
    private void HandleTotalCapacitanceCalculationStateChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "CalculateTotalCapacitanceValidationState" };
      var relevantNotifications = new HashSet<int> { 80008 };

      var changedDCLinkNames = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);

      AddNotifications(notifications, changedDCLinkNames, relevantNotifications);
    }

    /// <summary>
    /// Changes in the stored calculated total-capacitance values map to code 80009.
    /// </summary>
    private void HandleCalculatedTotalCapacitanceValuesChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "CalculatedTotalCapacitanceValues" };
      var relevantNotifications = new HashSet<int> { 80009 };

      var changedDCLinkNames = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);

      AddNotifications(notifications, changedDCLinkNames, relevantNotifications);
    }

    /// <summary>
    /// The arrangement validation state key maps to code 80012.
    /// </summary>
    private void HandleDCLinkArrangementValidationStateChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DCLinkArrangementValidationState" };
      var relevantNotifications = new HashSet<int> { 80012 };

      var changedDCLinkNames = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDCLinkNames, relevantNotifications);
    }

    /// <summary>
    /// The arrangement result is stored under "ArrangementDimensionValidationResult", not under a
    /// DCLink-prefixed key, and maps to code 80013.
    /// </summary>
    private void HandleDCLinkArrangementValidationResultChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "ArrangementDimensionValidationResult" };
      var relevantNotifications = new HashSet<int> { 80013 };

      var changedDCLinkNames = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDCLinkNames, relevantNotifications);
    }

    /// <summary>
    /// The bare key "Arrangement" is matched exactly as given and maps to code 80014.
    /// </summary>
    private void HandleDCLinkArrangementChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "Arrangement" };
      var relevantNotifications = new HashSet<int> { 80014 };

      var changedDCLinkNames = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDCLinkNames, relevantNotifications);
    }

    /// <summary>
    /// The power-suitability validation state key maps to code 80018.
    /// </summary>
    private void HandleDcLinkPowerSuitabilityValidationStateChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DcLinkPowerSuitabilityValidationState" };
      var relevantNotifications = new HashSet<int> { 80018 };

      var changedDcLinkIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDcLinkIds, relevantNotifications);
    }

    /// <summary>
    /// The power-suitability validation result key maps to code 80019.
    /// </summary>
    private void HandleDcLinkPowerSuitabilityValidationResultChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DcLinkPowerSuitabilityValidationResult" };
      var relevantNotifications = new HashSet<int> { 80019 };

      var changedDcLinkIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDcLinkIds, relevantNotifications);
    }

    /// <summary>
    /// The braking-resistor validation result maps to code 80023. CheckStorageChanges calls this
    /// before the state handler, but each adds independently.
    /// </summary>
    private void HandleBrakingResistorValidationResultChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DcLinkBrakingResistorValidationResult" };
      var relevantNotifications = new HashSet<int> { 80023 };

      var changedDcLinkIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDcLinkIds, relevantNotifications);
    }

    /// <summary>
    /// The braking-resistor validation state maps to code 80024.
    /// </summary>
    private void HandleBrakingResistorValidationStateChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DcLinkBrakingResistorValidationState" };
      var relevantNotifications = new HashSet<int> { 80024 };

      var changedDcLinkIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDcLinkIds, relevantNotifications);
    }

    /// <summary>
    /// The 24 V validation state key maps to code 80033.
    /// </summary>
    private void HandleValidateDcLink24VGroupsStateChanged(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DcLink24VValidationState" };
      var relevantNotifications = new HashSet<int> { 80033 };

      var changedDCLinksIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDCLinksIds, relevantNotifications);
    }

    /// <summary>
    /// The 24 V validation result key maps to code 80034.
    /// </summary>
    private void HandleValidateDcLink24VGroupsResultChanged(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DcLink24VValidationResult" };
      var relevantNotifications = new HashSet<int> { 80034 };

      var changedDCLinksIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDCLinksIds, relevantNotifications);
    }

    /// <summary>
    /// The capacitance validation state maps to code 80041, a higher number than the result code
    /// 80040 below.
    /// </summary>
    private void HandleDcLinkCapacitanceValidationStateChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DcLinkCapacitanceValidationState" };
      var relevantNotifications = new HashSet<int> { 80041 };

      var changedDCLinksIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDCLinksIds, relevantNotifications);
    }

    /// <summary>
    /// The capacitance validation result maps to code 80040.
    /// </summary>
    private void HandleDcLinkCapacitanceValidationResultChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DcLinkCapacitanceValidationResult" };
      var relevantNotifications = new HashSet<int> { 80040 };

      var changedDCLinksIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDCLinksIds, relevantNotifications);
    }

    /// <summary>
    /// The key "DcLinkCapacitanceValidation" is a separate key from the state and result keys
    /// above, with its own code 80042.
    /// </summary>
    private void HandleDcLinkCapacitanceValidationChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
      var relevantChanges = new HashSet<string> { "DcLinkCapacitanceValidation" };
      var relevantNotifications = new HashSet<int> { 80042 };

      var changedDCLinksIds = StorageChangeHelper.DoChangesContainRelevantChanges(changes, relevantChanges);
      AddNotifications(notifications, changedDCLinksIds, relevantNotifications);
    }
  }
}
