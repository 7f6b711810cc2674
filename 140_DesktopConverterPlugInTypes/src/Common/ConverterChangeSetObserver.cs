/*
 * Helpers for change-set observers that turn changes of one device type into converter
 * notifications. Each method picks changed devices from the graph change set, either by a set of
 * property names or by path changes. It then passes those devices, with a fixed set of
 * notification types, to the inherited AddNotifications, which adds to the caller's
 * changeNotifications set.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.Converter.PlugIn.Types.Common;

public abstract class ConverterChangeSetObserver : ChangeSetObserver
{
    protected void HandleNameChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications,
        string deviceTypeId)
    {
        var nameProperties = new HashSet<string>()
        {
            "Name"
        };
        var notificationTypes = new HashSet<int>()
        {
            (int)ConverterNotifications.UpdateOverview,
        };

        // A change to the Name property maps only to the overview update.
        var nameChanges = new HashSet<string>();
        nameChanges.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(deviceTypeId, nameProperties, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, nameChanges, notificationTypes);
    }

    protected void HandlePathChanges(GraphChangeSet changeSet, HashSet<OccurredNotifications> changeNotifications,
        string deviceTypeId)
    {
        // A changed device path raises two notifications at once: a graphics update and a
        // selection-options refresh.
        var notificationTypes = new HashSet<int>()
        {
            (int)ConverterNotifications.UpdateGraphics,
            (int)ConverterNotifications.SelectionOptionsChanged
        };

        var pathChanges = GraphChangeSetHelper.WereDevicePathChanged(changeSet, deviceTypeId);

        AddNotifications(changeNotifications, pathChanges, notificationTypes);
    }
    
    protected void HandleFilterSettingsChanges(GraphChangeSet changeSet,
        HashSet<OccurredNotifications> changeNotifications,
        string deviceTypeId)
    {
        // Both filter criteria property names go in one set, and any matching change maps to the
        // single product filter selection notification.
        var filterSettingsProperties = new HashSet<string>()
        {
            "SelectFilterCriteriaId",
            "RangeFilterCriteriaId",
        };
        var notificationTypes = new HashSet<int>()
        {
            (int)ConverterNotifications.UpdateProductFilterselection
        };

        var filterSettingsChanges = new HashSet<string>();
        filterSettingsChanges.UnionWith(GraphChangeSetHelper.HasAnyOfPropertiesChangedForDevice(deviceTypeId, filterSettingsProperties, changeSet.DeviceChanges));

        AddNotifications(changeNotifications, filterSettingsChanges, notificationTypes);
    }
}
