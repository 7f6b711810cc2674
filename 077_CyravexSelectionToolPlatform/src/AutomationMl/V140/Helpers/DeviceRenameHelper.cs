/*
 * Adjusts names in device item trees so they become distinct, changing Name properties in place.
 * AdaptModuleNamesOfHeadModules groups devices by type identifier and leaves out types whose
 * mapped key is on a fixed list. Within each remaining group that has more than one rail, it
 * numbers the head modules. RenameDuplicateModuleNames gathers the device items of all devices
 * whose type identifier contains "OrderNumber:", then numbers the items that share a name.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers
{
    internal static class DeviceRenameHelper
    {
        /// <summary>
        /// Example: two devices of one type that is not skipped each have a rail whose head module
        /// is named "IM". They become "IM_1" and "IM_2". A group with a single rail keeps its name.
        /// </summary>
        public static void AdaptModuleNamesOfHeadModules(IEnumerable<IDevice> devices)
        {
            foreach (var structureTypeDevicesPair in devices.GroupBy(p => p.TypeIdentifier))
            {
                if (SkipDeviceType(structureTypeDevicesPair.Key))
                {
                    continue;
                }

                var racks = GetRacks(structureTypeDevicesPair).ToList();
                if (racks.Count > 1)
                {
                    var slotCounter = 1;
                    foreach (var rack in racks)
                    {
                        var headModule = GetHeadModule(rack);
                        if (headModule != null)
                        {
                            headModule.Name = $"{headModule.Name}_{slotCounter}";
                            // The counter only advances when a head module is found, so a rail
                            // without one leaves no gap in the numbering.
                            slotCounter++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Devices are sorted by name before their items are collected, so numbering follows device
        /// name order. Example: two items named "DI" become "DI_1" and "DI_2". Names that occur
        /// once, and null or empty names, stay unchanged.
        /// </summary>
        public static void RenameDuplicateModuleNames(IEnumerable<IDevice> devices)
        {
            foreach (var mlfbMlfbAndNamesPair in GetsAllDeviceItemsFromDevices(devices.OrderBy(d => d.Name)).ToList()
                         .Where(m => !string.IsNullOrEmpty(m.Name)).Where(m => !string.IsNullOrEmpty(m.Name))
                         .GroupBy(m => m.Name).Where(g => g.Count() > 1))
            {
                string name = mlfbMlfbAndNamesPair.Key;
                int counter = 1;
                foreach (var deviceItem in mlfbMlfbAndNamesPair)
                {
                    deviceItem.Name = $"{name}_{counter}";
                    counter++;
                }
            }
        }

        private static IEnumerable<IDeviceItem> GetsAllDeviceItemsFromDevices(IEnumerable<IDevice> devices)
        {
            // Items with a null type identifier, or one lacking "OrderNumber:", are dropped here.
            return devices.SelectMany(AutomationMlStructureHelper.GetDeviceItems).Where(deviceItem =>
                deviceItem.TypeIdentifier != null && deviceItem.TypeIdentifier.Contains("OrderNumber:"));
        }

        private static IDeviceItem GetHeadModule(IDeviceItem rack)
        {
            // Children are checked in ascending PositionNumber order. The first one wins if it is
            // typed "HeadModule", directly holds a communication interface, or is one itself. Null
            // is returned when no child qualifies.
            return rack.Elements.OfType<IDeviceItem>().OrderBy(element => element.PositionNumber).FirstOrDefault(element =>
                element.DeviceItemType == "HeadModule" || element.Elements.OfType<ICommunicationInterface>().Any() ||
                element is ICommunicationInterface);
        }

        private static IEnumerable<IDeviceItem> GetRacks(IEnumerable<IDevice> devices)
        {
            // Takes, per device, the first device item whose TypeName is "Rail"; a device without
            // one contributes nothing.
            return devices.Select(device => AutomationMlStructureHelper.GetDeviceItems(device)
                    .FirstOrDefault(p => p.TypeName == "Rail"))
                .Where(d => d != null).OfType<IDeviceItem>().ToList();
        }

        private static bool SkipDeviceType(string deviceTypeId)
        {
            // The "System:Device." prefix is stripped and the rest is looked up by value. When
            // nothing matches, the key is null and the type is not skipped.
            var deviceTypeFromAml = deviceTypeId?.Replace("System:Device.", string.Empty);
            var typeKey = AutomationMlMappings.DeviceTypes
                .FirstOrDefault(p => p.Value == deviceTypeFromAml).Key;
            return typeKey switch
            {
                "S7_1200" or "S7_1500" or "ET200_S" or "ET200_M" or "S7_1500_Software_Controller" or "S7_1200_StarterKits"
                    or "S7_1500_StarterKits" or "S7_300" or "S7_400" or "ET200_PRO" or "ET200_SP" or "ET200_MP"
                    or "ET200_AL" or "ET200_ECOPN" => true,
                _ => false,
            };
        }
    }
}
