/*
 * For each "ET200_MP" device, once AddActiveBackplaneRackInOrderListRule is done, fills the
 * visible empty slots past position 2 of the device's first rack with cover modules. This happens
 * only when the device's ActiveBackplaneBus property is truthy and that rack holds an interface
 * module. Otherwise, any covers previously added to the rack are removed again. After covers are
 * added, UpdateDeviceGraphForOtherRules passes the changed device on to the rules that follow.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Shared.Units;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto
{
    /// <summary>
    /// Automatische Regel für ET200 MP - aktivierter Rückwandbus
    /// </summary>
    public class AddActiveBackplaneSlotCoversAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Article number given to every added cover and also used to find covers to remove, so a
        /// change here leaves covers with the old number in place.
        /// </summary>
        private const string SlotCoverMlfb = "6ES7590-0CA00-0AA0";

        /// <summary>
        /// Constructor
        /// </summary>
        public AddActiveBackplaneSlotCoversAutoRule()
        {
            this.RuleType = "Auto";
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // Covers are only placed after the rack rule has marked itself done.
            if (!this.IsDone<AddActiveBackplaneRackInOrderListRule>())
                return false;

            return IterateDevices(d => d.DeviceTypeId == "ET200_MP");
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (device == null)
            {
                return;
            }

            // Only the first rack is inspected, so further racks of the device get no covers.
            var rack = deviceGraph.GetRacks(device).FirstOrDefault();
            if (rack == null)
            {
                return;
            }

            // Either condition failing triggers removal, so turning ActiveBackplaneBus off or
            // unplugging the interface module undoes earlier covers.
            if (!HasActiveBackplaneBus(device) || !HasInterfaceModule(deviceGraph,rack))
            {
                // Slot covers müssen entfernt werden, wenn sie vorher hinzugefügt wurden
                SolutionGraph.Remove(rack.GetPluggedModules(deviceGraph).Where(m=>(m.Mlfb == SlotCoverMlfb)));
                return;
            }

            // Positions 1 and 2 and hidden slots are excluded; e.g. a rack with empty visible
            // slots at 2, 3 and 5 gets covers at 3 and 5 only.
            var freeSlots = rack.GetSlots(deviceGraph)
                .Where(s => s.SlotPositionInRack > 2 &&
                            s.Visible &&
                            s.IsEmpty()).ToList();

            if (!freeSlots.Any())
            {
                return;
            }

            foreach (var freeSlot in freeSlots)
            {
                // Each cover takes over the device's IsOrder flag.
                Module slotCover = new Module(SlotCoverMlfb) { IsOrder = device.IsOrder };
                freeSlot.Add(slotCover, SolutionGraph);
            }

            UpdateDeviceGraphForOtherRules(device);
        }

        private static bool HasActiveBackplaneBus(Device device)
        {
            return device.GetProperty("ActiveBackplaneBus").IsTruthy();
        }

        private bool HasInterfaceModule(ISolutionGraph graph, Rack rack)
        {
            return rack.GetPluggedModules(graph).Any(IsInterfaceModule);
        }

        private bool IsInterfaceModule(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule");
        }
    }
}
