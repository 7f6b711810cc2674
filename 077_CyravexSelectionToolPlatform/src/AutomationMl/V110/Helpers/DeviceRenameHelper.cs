/*
 * Numbers head modules so that several racks of one device type get distinct names. Devices are
 * grouped by type identifier, and groups of the listed families are skipped. For each remaining
 * group with more than one device, the head module of every device's first Rail item is renamed
 * with a running suffix.
 */
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using System.Collections.Generic;
using System.Linq;
namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;
internal class DeviceRenameHelper
{
    public void AdaptModuleNames(IEnumerable<IDevice> devices)
    {
        foreach (var kvp in devices.GroupBy(p => p.TypeIdentifier))
        {
            if (Skip(kvp.Key)) continue;

            var racks = GetRacks(kvp).ToList();
            // The counter restarts for each type group and rises only when a head module is
            // renamed, so two racks give Name_1 and Name_2.
            var count = 1;

            // Devices without a Rail item add null entries here, and those entries still count
            // toward this check.
            if (racks.Count > 1)
            {
                foreach (var rack in racks.Where(p => p != null))
                {
                    var head = GetHeadModule(rack);

                    if(head == null) continue;
                    
                    head.Name = $"{head.Name}_{count}";
                    count++;
                }
            }
        }
    }

    private static IDeviceItem? GetHeadModule(IDeviceItem rack)
    {
        if (rack == null) return null;

        // Among items typed HeadModule, items holding a communication interface and items that are
        // one, the item with the lowest position number wins.
        return rack.Elements.OfType<IDeviceItem>()
            .OrderBy(element => element.PositionNumber)
            .FirstOrDefault(element => element.DeviceItemType == "HeadModule" ||
                                       element.Elements.OfType<ICommunicationInterface>().Any() ||
                                       element is ICommunicationInterface);
    }

    private static IEnumerable<IDeviceItem> GetRacks(IEnumerable<IDevice> devices)
    {
        return devices.Select(device => AutomationMlStructureHelper.GetDeviceItems(device).FirstOrDefault(p => p.TypeName == "Rail")).ToList();
    }

    private bool Skip(string? deviceTypeId)
    {
        var type = deviceTypeId?.Replace("System:Device.", string.Empty);
        // Reverse lookup by mapped value: with no match the key is null, so the switch falls to
        // default and the group is not skipped.
        var key = AutomationMlMappings.DeviceTypes.FirstOrDefault(p => p.Value == type).Key;

        switch (key)
        {
            case "S7_1200":
            case "S7_1500":
            case "ET200_S":
            case "ET200_M":
            case "S7_1500_StarterKits":
            case "S7_1200_StarterKits":
            case "S7_1500_Software_Controller":
            case "S7_300":
            case "S7_400":
            case "ET200_PRO":
            case "ET200_SP":
            case "ET200_MP":
            case "ET200_AL":
            case "ET200_ECOPN":
                return true;
            default:
                return false;
        }
    }
}
