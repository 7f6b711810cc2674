/*
 * Turns graph and storage change sets into line-module notifications. CheckGraphChanges runs a
 * fixed series of handlers over one change set; some are inherited and take the sizer device type
 * id, others are local. Each handler collects the ids of affected items and passes them, with one
 * or more LineModuleNotifications codes, to AddNotifications, which fills one shared set.
 * CheckStorageChanges does the same for persistent storage changes and watches only the
 * line-module validation state. Both build a new set on each call, so nothing is kept between
 * calls except the fixed device type id.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.PlugIn.Types.Common;
using Desktop.Converter.Infrastructure.Adapter.Interfaces;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn;

namespace Desktop.Converter.PlugIn.Types.LineModule;

internal class LineModuleChangeSetObserver : ConverterChangeSetObserver, ILineModuleChangeSetObserver
{
    /// <summary>
    /// String form of the sizer device type id; it is compared with each device's DeviceTypeId, so
    /// the handlers only react to line-module devices.
    /// </summary>
    private readonly string _deviceTypeId = LineModuleDeviceType.SizerDeviceTypeId.ToString();

    public IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet)
    {
        // Every handler below writes into this one set, in the order they are called.
        HashSet<OccurredNotifications> changeNotifications = new HashSet<OccurredNotifications>();
        HandleNameChanges(changeSet, changeNotifications, _deviceTypeId);
        HandlePathChanges(changeSet, changeNotifications, _deviceTypeId);
        HandleFilterSettingsChanges(changeSet, changeNotifications, _deviceTypeId);
        HandleSelectedBaseTypeChanges(changeSet, changeNotifications);
        HandleOrderNumberForConfigurationChanges(changeSet, changeNotifications);
        HandleCombiAssignmentChanges(changeSet, changeNotifications);
        HandleCombiFilterSettingsChanges(changeSet, changeNotifications, _deviceTypeId);
        HandleLineModuleDimSpecsChange(changeSet, changeNotifications);
        return changeNotifications;
    }

    /// <summary>
    /// Raises the transformer-winding notification when either the winding count or the
    /// parallel-connection property changes on a line-module device.
    /// </summary>
    private void HandleLineModuleDimSpecsChange(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        HashSet<string> propertyIds =
        [
            "NumberOfTransformerWinding",
            "NumberOfParallelConnenctions"
        ];
        HashSet<int> occurredNotificationses = [(int)LineModuleNotifications.LineModuleTransformerWindingChanged];
        HashSet<string> notifications = [];
        // Results are merged into a set, so an id reported more than once is kept only once.
        notifications.UnionWith(Shared.Common.PlugIn.GraphChangeSetHelper.GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, propertyIds, changeSet.DeviceChanges));
        AddNotifications(changeNotifications, notifications, occurredNotificationses);
    }

    /// <summary>
    /// A change to the base-type order number, product family, series or dimensioning
    /// specifications marks both the selected configuration as changed and the module as modified.
    /// </summary>
    private void HandleSelectedBaseTypeChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        HashSet<string> propertyIds =
        [
            "OrdNmb_Basetype",
            "ProdFam_Basetype",
            "Series_Basetype",
            "DimensioningSpecifications",
        ];

        HashSet<int> occurredNotificationses = [(int)LineModuleNotifications.LineModule_SelectedConfigurationChanged, (int)LineModuleNotifications.LineModule_ModifiedChanged];

        HashSet<string> notifications = [];
        notifications.UnionWith(Shared.Common.PlugIn.GraphChangeSetHelper.GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(_deviceTypeId, propertyIds, changeSet.DeviceChanges));
        AddNotifications(changeNotifications, notifications, occurredNotificationses);
    }

    /// <summary>
    /// Article edits at the device and articles created or removed in a container under it are
    /// merged, so either kind of change raises the accessories and modified notifications.
    /// </summary>
    private void HandleOrderNumberForConfigurationChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        HashSet<string> notifications = [];
        notifications.UnionWith(Shared.Common.PlugIn.GraphChangeSetHelper.GraphChangeSetHelper.WereArticlesChangedAtDevice(_deviceTypeId, changeSet.ArticleChanges));
        notifications.UnionWith(Shared.Common.PlugIn.GraphChangeSetHelper.GraphChangeSetHelper.WereArticlesCreatedOrRemovedInContainerUnderDevice(_deviceTypeId, changeSet));

        HashSet<int> occurredNotificationses = [(int)LineModuleNotifications.LineModuleAccessoriesChanged, (int)LineModuleNotifications.LineModule_ModifiedChanged];
        AddNotifications(changeNotifications, notifications, occurredNotificationses);
    }

    private void HandleCombiAssignmentChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications)
    {
        // A non-device source makes the as-cast null, and null never equals the id string, so such
        // connections are filtered out.
        bool IsSourceALineModule(ILogicalConnection x) => (x.Source as IReadOnlyDevice)?.DeviceType.DeviceTypeId == _deviceTypeId;

        // Created, removed and changed connections are all checked; only combi-axis assignment
        // connections whose source is a line module count. The source device id is collected, so a
        // device touched by several connections appears once.
        HashSet<string> notifications = changeSet.CreatedLogicalConnections
                                                 .Where(IsSourceALineModule)
                                                 .Where(x => x.ConnectionTypeId == LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
                                                 .Select(x => x.Source.Id)
                                                 .ToHashSet();
        notifications.UnionWith(changeSet.RemovedLogicalConnections
                                         .Where(IsSourceALineModule)
                                         .Where(x => x.ConnectionTypeId == LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
                                         .Select(x => x.Source.Id));
        // Changed entries wrap the connection, so it is unwrapped before the same filters apply.
        notifications.UnionWith(changeSet.ChangedLogicalConnections
                                         .Select(x => x.LogicalConnection)
                                         .Where(IsSourceALineModule)
                                         .Where(x => x.ConnectionTypeId == LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
                                         .Select(x => x.Source.Id));
        HashSet<int> occurredNotifications = [(int)LineModuleNotifications.LineModuleCombiAssignmentChanged, (int)LineModuleNotifications.LineModule_ModifiedChanged];
        AddNotifications(changeNotifications, notifications, occurredNotifications);
    }

    /// <summary>
    /// Storage changes are handled separately from graph changes, and only the validation state is
    /// watched.
    /// </summary>
    public IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes)
    {
        HashSet<OccurredNotifications> changeNotifications = new HashSet<OccurredNotifications>();
        HandleValidationChanges(changes, changeNotifications);
        return changeNotifications;
    }

    private void HandleValidationChanges(PersistentStorageChange[] changes, HashSet<OccurredNotifications> notifications)
    {
        HashSet<string> id =
        [
            "ValidationState_LM"
        ];

        // Ids found for the ValidationState_LM key are given the validation-state notification.
        HashSet<string> foundChanges = Desktop.Common.Infrastructure.Commons.StorageChangeHelper.DoChangesContainRelevantChanges(changes, id);
        AddNotifications(notifications, foundChanges, new HashSet<int> { (int)LineModuleNotifications.LineModuleValidationStateChanged });
    }

    /// <summary>
    /// Takes the device type id as a parameter, unlike the other local handlers; CheckGraphChanges
    /// passes the same field they use.
    /// </summary>
    private void HandleCombiFilterSettingsChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications, string deviceTypeId)
    {
        HashSet<string> propertyIds =
        [
            "CombiFilterSettings_SelectFilterCriteriaId",
            "CombiFilterSettings_RangeFilterCriteriaId",
        ];
        HashSet<int> occurredNotificationses = [(int)LineModuleNotifications.LineModuleCombiFilterSettingsChanged];
        HashSet<string> notifications = [];
        notifications.UnionWith(Shared.Common.PlugIn.GraphChangeSetHelper.GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(deviceTypeId, propertyIds, changeSet.DeviceChanges));
        AddNotifications(changeNotifications, notifications, occurredNotificationses);
    }
}
