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
    /// The import converter for SimocodePro V
    /// </summary>
    internal class SimocodeProVImportConverter : DeviceImportConverterBase
    {
        /// <summary>
        /// A rack with this type identifier uses the PN position mapping in PreferredSlot.
        /// </summary>
        private const string RackIdentifierPn = @"System:Rack.SimocodeProPN";

        /// <summary>
        /// Constructs a new instance of <see cref="SimocodeProVImportConverter"/>
        /// </summary>
        /// <param name="localSolutionGraph">The local (project) solution graph.</param>
        /// <param name="productService">The (global) product service.</param>
        /// <param name="failsafeService">The (global) failsafe helper service.</param>
        /// <param name="accessoryTypeService">The accessoryType service.</param>
        /// <param name="deviceFactoryService">The DeviceFactoryService is needed for DeviceCreation via ElementId (Cx8x).</param>
        /// <param name="automationProject">The automation project which contains information about the system and subsystem the device</param>
        public SimocodeProVImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, "SimocodeProV")
        {
        }

        /// <summary>
        /// Tops the device up to one rack per rack element in the exchange file; existing surplus
        /// racks stay in place.
        /// </summary>
        private void AddMissingRacks(Device device, int requiredRackCount)
        {
            var rackCount = GetRackCount(device);
            for (var i = rackCount; i < requiredRackCount; i++)
            {
                DeviceFactory.AddRackWithSlots();
            }
        }

        /// <inheritdoc/>
        protected override void AddRackWithItems(IDevice automationDevice, Cyravex.Business.SelectionTool.Model.Device tstDevice)
        {
            // Racks from the exchange file and unplugged racks are paired by index, so their
            // orders must match.
            var automationRacks = automationDevice.Elements.ToList();
            var requiredRackCount = automationRacks.Count;
            AddMissingRacks(tstDevice, requiredRackCount);
            var tstRacks = tstDevice.GetArticlesUnplugged<Cyravex.Business.SelectionTool.Model.Rack>(LocalSolutionGraph).ToList();

            if (!tstRacks.Any())
            {
                return;
            }

            for (var rackNumber = 0; rackNumber < requiredRackCount; rackNumber++)
            {
                var deviceItems = automationRacks[rackNumber].Elements.OfType<IDeviceItem>();
                // The rack element is cast to IDeviceItem only to read its type identifier; an
                // element of another type would throw here.
                var isPnRack = ((IDeviceItem)automationRacks[rackNumber]).TypeIdentifier == RackIdentifierPn;
                CreateAndPlugDeviceItems(deviceItems, tstDevice, tstRacks[rackNumber], isPnRack);
            }
        }

        private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device, Rack rack, bool isPnRack)
        {
            var slots = rack.GetSlots(LocalSolutionGraph).ToList();
            var possibleMlfbs = ProductService.GetArticlesForDeviceType("SimocodeProV").ToList();

            // Unlike the S variant, items keep their file order, since the slot is chosen mainly
            // from each item's position number.
            foreach (var deviceItem in deviceItems)
            {
                if (deviceItem.BuiltIn)
                {
                    continue;
                }

                var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);
                if (null == article)
                {
                    continue;
                }

                var matchedMlfb = GetMatchingMlfb(article.Mlfb, possibleMlfbs);
                if (matchedMlfb is not null)
                {
                    article.Mlfb = matchedMlfb;
                }

                // The slot depends on both the order number and the item's position in the file,
                // so two items with the same order number can land in different slots.
                var slot = GetSlot(slots, article.Mlfb, deviceItem.PositionNumber, isPnRack);
                if (slot == null)
                {
                    continue;
                }

                var module = CreateArticle(rack, slot.Name, deviceItem, article.Mlfb);

                var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
                BuildNetworkInterfacesAndPorts(device, interfaces, module);
            }
        }

        /// <summary>
        /// Tries the slot derived from the position number first, then the first empty slot whose type
        /// accepts the order number. When neither fits, the preferred slot is returned only while
        /// it is still empty; with no preferred slot null is returned.
        /// </summary>
        private Slot GetSlot(List<Slot> slots, string mlfb, int amlPositionNumber, bool isPnRack)
        {
            var assignmentList = ProductService.GetSlotAssignment(mlfb).ToList();
            var preferred = PreferredSlot(slots, amlPositionNumber, isPnRack);
            if (preferred != null)
            {
                var preferredSlotType = ProductService.GetSlotType("SimocodeProV", preferred);
                var foundForPreferred = assignmentList.Any(assignment => preferredSlotType.SlotId == assignment.SlotId);
                if (foundForPreferred)
                {
                    return preferred;
                }
            }

            // Fallback for items whose position number maps outside the rack or to a slot of the
            // wrong type.
            foreach (var slot in slots)
            {
                var slotType = ProductService.GetSlotType("SimocodeProV", slot);
                var found = assignmentList.Any(assignment => slotType.SlotId == assignment.SlotId);
                if (found && !slot.HasModule(LocalSolutionGraph))
                {
                    return slot;
                }
            }

            return preferred == null || preferred.HasModule(LocalSolutionGraph) ? null : preferred;
        }

        /// <summary>
        /// Maps the AML PositionNumber of a device item to its preferred slot. Position 101 is the Master Unit in the first slot.
        /// On a PN rack, position 10 maps to the last slot and every other position maps directly to the slot with that index.
        /// Otherwise positions above 4 are shifted by -3. Returns <c>null</c> for positions outside the slot list.
        /// </summary>
        private Slot PreferredSlot(List<Slot> slots, int slotNumber, bool isPnRack)
        {
            // Position 101 always maps to the first slot, whatever the rack type.
            const int masterUnitPosition = 101;
            if (slotNumber == masterUnitPosition)
            {
                return slots[0];
            }

            if (isPnRack)
            {
                // Position 10 is the last slot of the PN rack.
                if (slotNumber == 10)
                {
                    // Example: a PN rack with 6 slots puts position 10 into slots[5].
                    return slots[slots.Count - 1];
                }

                return slots.Count > slotNumber ? slots[slotNumber] : null;
            }

            // Positions 5..8 are shifted by -3 to slots 2..5; position 4 and below keep their direct slot mapping.
            var effectiveSlot = slotNumber > 4 ? slotNumber - 3 : slotNumber;
            // Example: position 7 gives effective slot 4, and slots[4] is used when the rack has
            // at least 5 slots; position 3 stays at slots[3].
            return slots.Count > effectiveSlot ? slots[effectiveSlot] : null;
        }
    }
}
