/*
 * Builds rack devices with one central rack at position 0. The rack holds a fixed set of slots,
 * which are created eagerly when the rack is added.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
    internal class SentronDeviceFactory : WithRackDeviceFactory
    {
        private const int MaximumSlotCount = 10;
        public SentronDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
            : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
        {
        }

        protected override string DeviceType
        {
            get
            {
                return "Sentron";
            }
        }

        protected override void AddRackWithSlotsInternal(Device device)
        {
            var rack = SolutionFactory.CreateRack("6ES5710-8MA11");
            // The rack itself is not proposed for ordering, while its order flag follows the
            // device.
            rack.ProposedOrderQuantity = 0;
            rack.IsOrder = device.IsOrder;
            rack.RackType = "Central";
            device.Add(rack, SolutionGraph, 0);
            var slots = CreateSlots();
            rack.Add(slots.ToArray(), SolutionGraph);
        }

        private IEnumerable<Slot> CreateSlots()
        {
            // Yields MaximumSlotCount slots named by their zero-based index, so with 10 the names
            // run from "0" to "9".
            for (var i = 0; i < MaximumSlotCount; i++)
            {
                var slotName = i.ToString();
                yield return SolutionFactory.CreateSlot(slotName);
            }
        }
    }
}
