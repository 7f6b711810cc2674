/*
 * Turns two kinds of change input into notification codes tied to control-unit object ids.
 * CheckGraphChanges runs six handlers over one GraphChangeSet, and CheckStorageChanges runs five
 * handlers over an array of persistent storage changes. Each handler works out which ids were
 * touched. It then passes those ids, its own fixed set of integer codes and the result set shared
 * across that call to AddNotifications. Every graph check is limited to devices whose type id
 * equals _deviceTypeId.
 */
using Desktop.CE.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.PlugIn.Types.Article;
using Desktop.DQ.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.ChangeHandling;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.CE.PlugIn.Types.ControlUnit;

public sealed class ControlUnitChangeSetObserver : Shared.Common.Infrastructure.Commons.ChangeListener.ChangeSetObserver, IControlUnitChangeSetObserver
{
    /// <summary>
    /// Supplies the storage names watched by HandleValidationChanges and
    /// HandleCrossControlUnitValidationChanges; it is created once per observer and reused for
    /// every storage check.
    /// </summary>
    private readonly ControlUnitValidationFlagsStorageNameProvider _validationFlagsStorageNameProvider;
    /// <summary>
    /// String form of the control-unit device type id, computed once. It is compared against source
    /// device type ids and passed to every change-set helper, so each graph check only sees control
    /// units.
    /// </summary>
    private readonly string _deviceTypeId = ControlUnitDeviceType.SizerDeviceTypeId.ToString();

    public ControlUnitChangeSetObserver()
    {
        _validationFlagsStorageNameProvider = new ControlUnitValidationFlagsStorageNameProvider();
    }

    /// <summary>
    /// The result starts empty, so a change set that touches no control unit yields an empty set
    /// rather than null.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        HashSet<OccurredNotifications> changeNotifications = [];

        HandleAssignmentChanges(changeSet, changeNotifications);
        HandleControlUnitPropertyChanges(changeSet, changeNotifications);
        HandleOrderNumberForConfigurationChanges(changeSet, changeNotifications);
        HandleTerminalModuleChanges(changeSet, changeNotifications);
        HandleDriveCliqHubChanges(changeSet, changeNotifications);
        HandleGenerationChanges(changeSet, changeNotifications);

        return changeNotifications;
    }

    /// <summary>
    /// Collects connections of the control-unit-to-axis and control-unit-to-line-module types whose
    /// source is a control unit. It takes them from the created, removed and changed lists and tags
    /// each target as Created, Deleted or Change.
    /// </summary>
    private void HandleAssignmentChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        HashSet<int> hashCodes = new()
        {
            90101,
            90100
        };

        // Each entry pairs a source control-unit id with a one-element set holding one target
        // entry. A tuple compares its inner HashSet by reference, so a control unit with three
        // touched connections yields three separate tuples, not one merged set.
        HashSet<Tuple<string, HashSet<ObjectExistenceEntry>>> parentChildren = [];

        //Store changes
        IEnumerable<Tuple<string, HashSet<ObjectExistenceEntry>>> createdChanges = changeSet
            .CreatedLogicalConnections
            .Where(IsSourceAControlUnit).Where(x =>
                x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection ||
                x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitLineModuleConnection)
            .Select(x => new Tuple<string, HashSet<ObjectExistenceEntry>>(x.Source.Id,
                [new ObjectExistenceEntry(x.Target.Id, ObjectChangeType.Created)]));

        IEnumerable<Tuple<string, HashSet<ObjectExistenceEntry>>> removedChanges = changeSet
            .RemovedLogicalConnections
            .Where(IsSourceAControlUnit).Where(x =>
                x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection ||
                x.ConnectionTypeId == LogicalConnectionGuids.ControlUnitLineModuleConnection)
            .Select(x => new Tuple<string, HashSet<ObjectExistenceEntry>>(x.Source.Id,
                [new ObjectExistenceEntry(x.Target.Id, ObjectChangeType.Deleted)]));

        // Changed connections come wrapped, so the filters read through LogicalConnection; a
        // change to any property of such a connection counts here, not only AxisProperties.
        IEnumerable<Tuple<string, HashSet<ObjectExistenceEntry>>> changedChanges = changeSet.ChangedLogicalConnections
            .Where(x => IsSourceAControlUnit(x.LogicalConnection))
            .Where(x => x.LogicalConnection.ConnectionTypeId == LogicalConnectionGuids.ControlUnitAxisConnection ||
                        x.LogicalConnection.ConnectionTypeId ==
                        LogicalConnectionGuids.ControlUnitLineModuleConnection)
            .Select(x => new Tuple<string, HashSet<ObjectExistenceEntry>>(x.LogicalConnection.Source.Id,
                [new ObjectExistenceEntry(x.LogicalConnection.Target.Id, ObjectChangeType.Change)]));

        parentChildren.UnionWith(createdChanges);
        parentChildren.UnionWith(removedChanges);
        parentChildren.UnionWith(changedChanges);

        AddNotifications(changeNotifications, parentChildren, hashCodes);
    }

    /// <summary>
    /// Emits 90102 for control units whose Name or ControlUnitType changed and for those whose
    /// outgoing connections had AxisProperties changed. It then emits 90105 for ControlUnitType
    /// alone, so a ControlUnitType change yields both 90102 and 90105 for the same id.
    /// </summary>
    private void HandleControlUnitPropertyChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        HashSet<string> properties = new()
        {
            "Name",
            "ControlUnitType"
        };

        HashSet<int> hashCodes = new() { 90102 };

        HashSet<string> changedControlUnitsPropertyName = [];
        changedControlUnitsPropertyName.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, properties,
                changeSet.DeviceChanges));

        AddNotifications(changeNotifications, changedControlUnitsPropertyName, hashCodes);

        //AxisProperties
        HashSet<string> connectionProperties = new()
        {
            "AxisProperties"
        };
        // Unlike HandleAssignmentChanges, there is no connection-type filter here, so an
        // AxisProperties change on any connection sourced at a control unit counts.
        IEnumerable<string> changedControlUnitAxisPropertyObjectIds = changeSet.ChangedLogicalConnections
            .Where(x => IsSourceAControlUnit(x.LogicalConnection))
            .Where(lcc => connectionProperties.Contains(lcc.PropertyName))
            .Select(x => x.LogicalConnection.Source.Id);
        // Wrapped in a new HashSet, so a control unit with several changed connections is passed
        // once.
        AddNotifications(changeNotifications, new HashSet<string>(changedControlUnitAxisPropertyObjectIds), hashCodes);

        //HardwareVariant
        properties = new() { "ControlUnitType" };
        hashCodes = new() { 90105 };
        HashSet<string> changedControlUnitHardwareVariants = [];
        changedControlUnitHardwareVariants.UnionWith(
            GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, properties,
                changeSet.DeviceChanges));

        AddNotifications(changeNotifications, changedControlUnitHardwareVariants, hashCodes);
    }

    /// <summary>
    /// A new ArticleConfig bound to the ControlUnit container is created on each call. The ids it
    /// returns for this device type and change set become the id list for this pair of codes.
    /// </summary>
    private void HandleOrderNumberForConfigurationChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        HashSet<int> hashCodes = new() { 90103, 90100 };

        HashSet<string> changedControlUnitOrderNumberIds = [];
        ArticleConfig articleConfig = new("ControlUnit");
        changedControlUnitOrderNumberIds.UnionWith(
            articleConfig.WereArticleConfigChanges(_deviceTypeId, changeSet));

        AddNotifications(changeNotifications, changedControlUnitOrderNumberIds, hashCodes);
    }

    private void HandleTerminalModuleChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        HashSet<int> hashCodes = new() { 90104, 90100 };

        // Merges four helper queries over the TerminalModule container: article changes, article
        // creation or removal, container creation or removal, and changes to the listed container
        // properties. Because the target is a set, an id reported by several queries is passed
        // only once.
        HashSet<string> changedControlUnitTerminalModuleIds =
        [
            .. GraphChangeSetHelper.WereArticlesChangedInContainerUnderDevice(_deviceTypeId, "TerminalModule",
                changeSet),
            .. GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(_deviceTypeId,
                "TerminalModule", changeSet),
            .. GraphChangeSetHelper.WereArticleContainersCreatedOrRemovedInDevice(_deviceTypeId, "TerminalModule",
                changeSet),
            .. Shared.Common.PlugIn.GraphChangeSetHelper.GraphChangeSetExtensions
                .AreArticleContainerPropertiesChangedInDevice(_deviceTypeId, changeSet,
                    "TerminalModule",
                    GetTerminalModuleArticleStorePropertyNames().ToArray())
        ];

        AddNotifications(changeNotifications, changedControlUnitTerminalModuleIds, hashCodes);
    }

    /// <summary>
    /// Lists the TerminalModule container property names whose change counts as a terminal-module
    /// change. They are yielded lazily and turned into an array for the helper call.
    /// </summary>
    private static IEnumerable<string> GetTerminalModuleArticleStorePropertyNames()
    {
        yield return "SubType";
        yield return "Name";
        yield return "Performance";
        yield return "CreationTime";
    }

    private void HandleDriveCliqHubChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications)
    {
        HashSet<int> hashCodes = new() { 90100, 90110 };

        // DriveCliq hub detection is done by the GetDriveCliqHubChanges extension on the change
        // set, and the set it returns is passed on as is.
        HashSet<string> changedControlUnitDriveCliqHubIds = changeSet.GetDriveCliqHubChanges(_deviceTypeId);

        AddNotifications(changeNotifications, changedControlUnitDriveCliqHubIds, hashCodes);
    }

    /// <summary>
    /// Uses the same lookup as the hardware-variant step in HandleControlUnitPropertyChanges, but
    /// watches ControlUnitGeneration and emits 90112.
    /// </summary>
    private void HandleGenerationChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        HashSet<string> properties = new()
        {
            "ControlUnitGeneration"
        };

        HashSet<int> hashCodes = [90112];

        HashSet<string> changedControlUnitHardwareVariants = [];
        changedControlUnitHardwareVariants.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(
            _deviceTypeId, properties, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, changedControlUnitHardwareVariants, hashCodes);
    }

    private bool IsSourceAControlUnit(ILogicalConnection x)
    {
        // The as-cast with the null-conditional turns a null source, or a source that is not a
        // device, into null compared with _deviceTypeId, which gives false.
        return (x.Source as IReadOnlyDevice)?.DeviceType.DeviceTypeId == _deviceTypeId;
    }

    /// <summary>
    /// Matches storage changes by storage name. The five handlers run independently, and each
    /// passes its matches with the shared set to AddNotifications.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        HashSet<OccurredNotifications> changeNotifications = [];
        HandleValidationChanges(changes, changeNotifications);
        HandleCrossControlUnitValidationChanges(changes, changeNotifications);
        HandleAxisControlModeValidationChanges(changes, changeNotifications);
        HandleAxisFrequencyLimitValidationStateChanges(changes, changeNotifications);
        HandleAxisFrequencyLimitValidationResultChanges(changes, changeNotifications);
        return changeNotifications;
    }

    /// <summary>
    /// Watches the names for ValidationType.All. If a name also appears in the CrossControlUnit
    /// list, a change to it raises both 90106 and 90111.
    /// </summary>
    private void HandleValidationChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
        // The name set is rebuilt from the provider on every call rather than cached.
        HashSet<string> validationFlagsStorageNames =
            _validationFlagsStorageNameProvider.GetNames(ValidationType.All).ToHashSet();
        HashSet<int> hashCodes = new() { 90106 };

        HashSet<string> storageChanged =
            StorageChangeHelper.DoChangesContainRelevantChanges(changes, validationFlagsStorageNames);

        AddNotifications(notifications, storageChanged, hashCodes);
    }

    private void HandleCrossControlUnitValidationChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        HashSet<int> hashCodes = new() { 90111 };
        HashSet<string> storageNames =
            _validationFlagsStorageNameProvider.GetNames(ValidationType.CrossControlUnit).ToHashSet();
        HashSet<string> storageChanged = StorageChangeHelper.DoChangesContainRelevantChanges(changes, storageNames);

        AddNotifications(notifications, storageChanged, hashCodes);
    }

    /// <summary>
    /// This handler and the two below follow one pattern, each with a single fixed storage name;
    /// they differ only in that name and in their code.
    /// </summary>
    private void HandleAxisControlModeValidationChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        HashSet<int> hashCodes = new() { 90107 };
        HashSet<string> storageNames = new() { "AxisControlModeValidationState" };
        HashSet<string> storageChanged = StorageChangeHelper.DoChangesContainRelevantChanges(changes, storageNames);

        AddNotifications(notifications, storageChanged, hashCodes);
    }

    private void HandleAxisFrequencyLimitValidationStateChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        HashSet<int> hashCodes = new() { 90108 };
        HashSet<string> storageNames = new() { "AxisFrequencyLimitValidationState" };
        HashSet<string> storageChanged = StorageChangeHelper.DoChangesContainRelevantChanges(changes, storageNames);

        AddNotifications(notifications, storageChanged, hashCodes);
    }

    private void HandleAxisFrequencyLimitValidationResultChanges(PersistentStorageChange[] changes,
        HashSet<OccurredNotifications> notifications)
    {
        HashSet<int> hashCodes = new() { 90109 };
        HashSet<string> storageNames = new() { "AxisFrequencyLimitValidationResult" };
        HashSet<string> storageChanged = StorageChangeHelper.DoChangesContainRelevantChanges(changes, storageNames);

        AddNotifications(notifications, storageChanged, hashCodes);
    }
}
