/*
 * Appends a running number to head module names when several devices share a type identifier.
 * Devices are grouped by TypeIdentifier; groups whose resolved type is in the Skip list, or with
 * fewer than two entries, are left alone, and in each remaining group the head module of each
 * device's rail is renamed in order, in place.
 */
using Cyravex.Aml.Apc.V120.Interface;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers
{
    internal class DeviceRenameHelper
    {
        public void AdaptModuleNames(IEnumerable<IDevice> devices)
        {
            var devicesGroupedByType = devices.GroupBy(p => p.TypeIdentifier);

            foreach (var devicesGrouped in devicesGroupedByType)
            {
                if (Skip(devicesGrouped.Key))
                {
                    continue;
                }

                var racks = GetRacks(devicesGrouped).ToList();
                // The list holds one entry per device, including nulls for devices without a rail,
                // so this counts devices in the group rather than rails found.
                if (racks.Count <= 1)
                {
                    continue;
                }

                var moduleNumber = 1;
                foreach (var rack in racks)
                {
                    if (rack == null)
                    {
                        continue;
                    }

                    var headModule = GetHeadModule(rack);
                    if (headModule == null)
                    {
                        continue;
                    }

                    headModule.Name = $"{headModule.Name}_{moduleNumber}";
                    // The counter only advances on a rename, so with three racks where the second
                    // has no head module, the other two become Name_1 and Name_2.
                    moduleNumber++;
                }
            }
        }

        private static IDeviceItem? GetHeadModule(IDeviceItem? rack)
        {
            if (rack == null)
            {
                return null;
            }

            // Picks the lowest-positioned direct child device item that is a head module, contains
            // a communication interface, or is one itself.
            return rack.Elements.OfType<IDeviceItem>()
                .OrderBy(element => element.PositionNumber)
                .FirstOrDefault(element => element.DeviceItemType == "HeadModule" || element.Elements.OfType<ICommunicationInterface>().Any() || element is ICommunicationInterface);
        }

        private static IEnumerable<IDeviceItem> GetRacks(IEnumerable<IDevice> devices)
        {
            return devices.Select(device => AutomationMlStructureHelper.GetDeviceItems(device)
                .FirstOrDefault(p => p.TypeName == "Rail")).ToList();
        }

        private bool Skip(string deviceTypeId)
        {
            // Strips the "System:Device." prefix, then looks up the mapping key whose value equals
            // the remaining type; with no match the default key hits no case and the group is not
            // skipped.
            var type = deviceTypeId?.Replace("System:Device.", string.Empty);
            var summaryClass = Model.AutomationMlMappings.DeviceTypes
                .FirstOrDefault(p => p.Value == type)
                .Key;

            switch (summaryClass)
            {
                case "S7_1200":
                case "S7_1500":
                case "ET200_S":
                case "ET200_M":
                case "S7_1500_Software_Controller":
                case "S7_1200_StarterKits":
                case "S7_1500_StarterKits":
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
}
