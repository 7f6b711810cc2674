/*
 * Makes device item names unique by renaming them in place. AdaptModuleNames groups devices by
 * type identifier and leaves the listed controller and ET 200 families alone. For every other type
 * with at least two racks, it appends a running rack number to each rack's head module.
 * RenameDuplicateModuleNames gathers the order-numbered items of all devices and suffixes every
 * name that occurs more than once with _1, _2 and so on. Both methods write Name directly, so a
 * later call sees names an earlier call has already changed.
 */
namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;

internal static class DeviceRenameHelper
{
    public static void AdaptModuleNames(IEnumerable<IDevice> devices)
    {
        foreach (var deviceGroup in devices.GroupBy(p => p.TypeIdentifier))
        {
            // Groups whose type maps to one of the family keys in SkipDeviceType are left
            // untouched.
            if (SkipDeviceType(deviceGroup.Key))
            {
                continue;
            }

            var racks = GetRacks(deviceGroup).ToList();

            // Zero or one rack for this device type means there is nothing to tell apart, so no
            // suffix is added.
            if (racks.Count <= 1)
            {
                continue;
            }

            // The counter advances only when a head module is found. With three racks where the
            // second has none, the first and third get _1 and _2.
            var rackCounter = 1;
            foreach (var rack in racks)
            {
                var headModule = GetHeadModule(rack);
                if (headModule != null)
                {
                    headModule.Name = $"{headModule.Name}_{rackCounter}";
                    rackCounter++;
                }
            }
        }
    }

    public static void RenameDuplicateModuleNames(IEnumerable<IDevice> devices)
    {
        // Devices are sorted by name so the numbering of duplicates follows device-name order and
        // repeats run to run.
        var allDeviceItems = GetsAllDeviceItemsFromDevices(devices.OrderBy(d => d.Name))
            .Where(m => !string.IsNullOrEmpty(m.Name))
            .Where(m => !string.IsNullOrEmpty(m.Name));

        // The groups hold the names as they were before the loop starts, so renaming members
        // inside the loop does not regroup them. For example, three items named "DI 16" become "DI
        // 16_1", "DI 16_2" and "DI 16_3".
        var groupedDeviceItems = allDeviceItems.ToList().GroupBy(m => m.Name);

        foreach (var deviceGroup in groupedDeviceItems.Where(g => g.Count() > 1))
        {
            var originalName = deviceGroup.Key;
            var index = 1;
            foreach (var device in deviceGroup)
            {
                device.Name = $"{originalName}_{index}";
                index++;
            }
        }
    }

    /// <summary>
    /// Keeps only items whose type identifier contains "OrderNumber:", so items without an order
    /// number are never renumbered.
    /// </summary>
    private static IEnumerable<IDeviceItem> GetsAllDeviceItemsFromDevices(IEnumerable<IDevice> devices)
    {
        return devices
            .SelectMany(AutomationMlStructureHelper.GetDeviceItems)
            .Where(deviceItem => deviceItem.TypeIdentifier != null && deviceItem.TypeIdentifier.Contains("OrderNumber:"));
    }

    /// <summary>
    /// Picks the child with the lowest position that is marked HeadModule, is itself a
    /// communication interface, or directly holds one. Returns null when no child qualifies.
    /// </summary>
    private static IDeviceItem? GetHeadModule(IDeviceItem rack)
    {
        return rack.Elements
                .OfType<IDeviceItem>()
                .OrderBy(element => element.PositionNumber)
                .FirstOrDefault(element => element.DeviceItemType == "HeadModule" ||
                                           element.Elements.OfType<ICommunicationInterface>().Any() ||
                                           element is ICommunicationInterface);
    }

    /// <summary>
    /// Takes at most one rack per device: the first item whose TypeName is "Rail". Devices without
    /// one are dropped.
    /// </summary>
    private static IEnumerable<IDeviceItem> GetRacks(IEnumerable<IDevice> devices)
    {
        return devices
            .Select(device => AutomationMlStructureHelper.GetDeviceItems(device).FirstOrDefault(p => p.TypeName == "Rail"))
            .Where(d => d != null)
            .OfType<IDeviceItem>()
            .ToList();
    }

    /// <summary>
    /// Strips the "System:Device." prefix and looks up the mapping key by value. When no value
    /// matches, the default pair's key matches none of the listed names, so the type is not
    /// skipped.
    /// </summary>
    private static bool SkipDeviceType(string? deviceTypeId)
    {
        var type = deviceTypeId?.Replace("System:Device.", string.Empty);
        return AutomationMlMappings.DeviceTypes.FirstOrDefault(p => p.Value == type).Key switch
        {
            "S7_1200" or "S7_1500" or "ET200_S" or "ET200_M" or "S7_1500_Software_Controller" or "S7_1200_StarterKits" or
                "S7_1500_StarterKits" or "S7_300" or "S7_400" or "ET200_PRO" or "ET200_SP" or "ET200_MP" or "ET200_AL"
                or "ET200_ECOPN" => true,
            _ => false
        };
    }
}
