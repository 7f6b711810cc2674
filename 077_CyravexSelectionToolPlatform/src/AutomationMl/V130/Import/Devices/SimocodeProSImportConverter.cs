/*
 * Imports a SimocodeProS device by pairing each AML rack by index with a rack of the target
 * device, first topping up the racks to the AML count. Each rack's items are placed in
 * position-number order, and built-in items are skipped. An item's order number is replaced by a
 * catalogue match when one exists. The item then goes into the first remaining slot whose slot
 * type accepts that number. Each slot is handed out at most once per rack, and items without an
 * article or a free fitting slot are passed over.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

// ReSharper disable once CheckNamespace
namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    /// <summary>
    /// The import converter for SimocodePro S
    /// </summary>
    internal class SimocodeProSImportConverter : DeviceImportConverterBase
    {
        /// <summary>
        /// Constructs a new instance of <see cref="SimocodeProSImportConverter"/>
        /// </summary>
        /// <param name="localSolutionGraph">The local (project) solution graph.</param>
        /// <param name="productService">The (global) product service.</param>
        /// <param name="failsafeService">The (global) failsafe helper service.</param>
        /// <param name="accessoryTypeService">The accessoryType service.</param>
        /// <param name="deviceFactoryService">The DeviceFactoryService is needed for DeviceCreation via ElementId (Cx8x).</param>
        /// <param name="automationProject">The automation project which contains information about the system and subsystem the device</param>
        public SimocodeProSImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, "SimocodeProS")
        {
        }

        private void AddMissingRacks(Device device, int requiredRackCount)
        {
            var rackCount = GetRackCount(device);
            // Adds nothing when the device already has the required count or more; with 1 existing
            // rack and 3 required, two racks are added.
            for (var i = rackCount; i < requiredRackCount; i++)
            {
                DeviceFactory.AddRackWithSlots();
            }
        }

        /// <inheritdoc/>
        protected override void AddRackWithItems(IDevice automationDevice, Cyravex.Business.SelectionTool.Model.Device tstDevice)
        {
            var automationRacks = automationDevice.Elements.ToList();
            var requiredRackCount = automationRacks.Count;
            AddMissingRacks(tstDevice, requiredRackCount);
            // AML rack i is paired with tstRacks[i], so the order of both lists decides which
            // items land in which rack.
            var tstRacks = tstDevice.GetArticlesUnplugged<Cyravex.Business.SelectionTool.Model.Rack>(LocalSolutionGraph).ToList();

            if (!tstRacks.Any())
            {
                return;
            }

            for (var rackNumber = 0; rackNumber < requiredRackCount; rackNumber++)
            {
                var deviceItems = automationRacks[rackNumber].Elements.OfType<IDeviceItem>();
                CreateAndPlugDeviceItems(deviceItems, tstDevice, tstRacks[rackNumber]);
            }
        }

        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack)
        {
            var slots = rack.GetSlots(LocalSolutionGraph).ToList();
            // Loaded once per rack and reused for every item in it.
            var possibleMlfbs = ProductService.GetArticlesForDeviceType("SimocodeProS").ToList();

            // Ordering by position number lets lower positions claim matching slots first.
            foreach (var deviceItem in deviceItems.OrderBy(item => item.PositionNumber))
            {
                if (deviceItem.BuiltIn)
                {
                    continue;
                }

                var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (article == null)
                {
                    continue;
                }

                var matchedMlfb = GetMatchingMlfb(article.Mlfb, possibleMlfbs);
                if (matchedMlfb is not null)
                {
                    // The replacement is written onto the article returned by the helper, and the
                    // slot lookup and article creation below use the new number.
                    article.Mlfb = matchedMlfb;
                }

                var slot = GetSlot(slots, article.Mlfb);
                if (slot == null)
                {
                    continue;
                }

                // Removing the slot from the local list keeps a later item in the same rack from
                // being placed into it.
                slots.Remove(slot);
                var module = CreateArticle(rack, slot.Name, deviceItem, article.Mlfb);

                var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
                BuildNetworkInterfacesAndPorts(device, interfaces, module);
            }
        }

        /// <summary>
        /// Scans slots in list order and returns the first whose slot type id appears among the
        /// assignments for the order number. Example: slot types A=1, B=2 and C=2 with assignments
        /// {2}. The first call returns B, and after B is removed the next call returns C. A third
        /// call gets null, so that item is skipped.
        /// </summary>
        private Slot GetSlot(List<Slot> slots, string mlfb)
        {
            var assignmentList = ProductService.GetSlotAssignment(mlfb).ToList();
            foreach (var slot in slots)
            {
                var slotType = ProductService.GetSlotType("SimocodeProS", slot);
                var found = assignmentList.Any(assignment => slotType.SlotId == assignment.SlotId);
                if (found)
                {
                    return slot;
                }
            }

            // Also reached when the order number has no slot assignments.
            return null;
        }
    }
}
